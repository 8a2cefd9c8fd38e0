using UnityEngine;

public class CameraScaler : MonoBehaviour
{
    public static void AddObjectToList(Transform body) { throw new System.NotImplementedException("The fight (issue 9)"); }
    public static void RemoveObjectFromList(GameObject body) { throw new System.NotImplementedException("The fight (issue 9)"); }
}
