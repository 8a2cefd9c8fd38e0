/*
 * Recomputes an orthographic camera's position and size each LateUpdate from its start view plus
 * every transform in a static list shared by all instances.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the camera: keeps its starting view, widened (and moved) when a listed body comes within
/// margin of its edge, so every listed body stays in view.
/// </summary>
[RequireComponent(typeof(Camera))]
public class CameraScaler : MonoBehaviour
{
    public float margin = 1.5f;

    private static List<Transform> bodies = new List<Transform>();

    private Camera thisCamera;
    private Vector3 startPosition;
    private float startSize;

    void Awake()
    {
        thisCamera = GetComponent<Camera>();
        startPosition = transform.position;
        startSize = thisCamera.orthographicSize;
    }

    void LateUpdate()
    {
        // Destroyed bodies compare equal to null under Unity's equality, so they leave the list
        // before their positions are read.
        bodies.RemoveAll(body => body == null);
        Vector2 half = new Vector2(startSize * thisCamera.aspect, startSize);
        Vector2 min = (Vector2)startPosition - half;
        Vector2 max = (Vector2)startPosition + half;
        foreach (Transform body in bodies)
        {
            min = Vector2.Min(min, (Vector2)body.position - Vector2.one * margin);
            max = Vector2.Max(max, (Vector2)body.position + Vector2.one * margin);
        }
        transform.position = new Vector3((min.x + max.x) / 2, (min.y + max.y) / 2, startPosition.z);
        // The size is half the height, or half the width over aspect if that is larger. With start
        // size 5, aspect 2 and a start at (0,0), a body at (12,0) with margin 1.5 widens max.x to
        // 13.5, which gives center x 1.75 and size 23.5 / 2 / 2 = 5.875.
        thisCamera.orthographicSize = Mathf.Max((max.y - min.y) / 2, (max.x - min.x) / 2 / thisCamera.aspect);
    }

    void OnDestroy()
    {
        // Because the static list is cleared here, bodies registered earlier must be added again
        // for a later camera.
        bodies.Clear();
    }

    public static void AddObjectToList(Transform body)
    {
        if (!bodies.Contains(body))
        {
            bodies.Add(body);
        }
    }

    public static void RemoveObjectFromList(GameObject body)
    {
        bodies.Remove(body.transform);
    }
}
