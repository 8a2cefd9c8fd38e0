/*
 * Keeps a shadow under a followed transform. Init fixes its height and depth, and Update copies
 * only the target's x each frame, so Init must run before the first Update.
 */
using UnityEngine;

public class StickmanShadow : MonoBehaviour
{

    private Transform followedObject;

    private float y_position;

    //Жесткое кеширование
    private Transform thisTransform;
    private Vector3 position;

    public void Init(Transform followedObject, float y_position)
    {
        this.followedObject = followedObject;
        this.y_position = y_position;

        thisTransform = transform;
        position = followedObject.position;
        position.y = y_position;
        thisTransform.position = position;
    }

    // Update is called once per frame
    void Update()
    {
        position.x = followedObject.position.x;
        thisTransform.position = position;
    }
}
