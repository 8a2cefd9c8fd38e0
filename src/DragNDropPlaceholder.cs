/*
 * Serves as a drop slot: a drop that passes its checks records this component in the static
 * DragNDropObject.currentPlaceholder, which the dragged object then reads to reparent into this
 * slot and raise onItemDropped with the allowed-list result. Drops are taken only into an empty
 * slot unless multiple objects are allowed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class DragNDropPlaceholder : MonoBehaviour, IDropHandler
{
    public bool allowMultipleObjects;
    public bool onlyAllowedObjects;
    public DragNDropObject[] allowedObjects;

    [SerializeField]
    public GOBoolUnityEvent onItemDropped;

    /// <summary>
    /// Returns the first DragNDropObject on this slot or its children, or null when the slot has no
    /// children.
    /// </summary>
    public DragNDropObject item
    {
        get
        {
            if (transform.childCount > 0)
                return transform.GetComponentInChildren<DragNDropObject>();

            return null;
        }
    }

    public void OnDrop(PointerEventData eventData)
    {
        if (allowMultipleObjects || (item == null))
        {
            if (onlyAllowedObjects && CheckAllowedObjects(DragNDropObject.draggingObject.GetComponent<DragNDropObject>())
                || (!onlyAllowedObjects))
            {
                DragNDropObject.currentPlaceholder = this;
            }
        }
    }

    /// <summary>
    /// Linear scan of allowedObjects; an empty array returns false.
    /// </summary>
    public bool CheckAllowedObjects(DragNDropObject dObject)
    {
        foreach (DragNDropObject allowedObject in allowedObjects)
        {
            if (allowedObject.Equals(dObject))
            {
                return true;
            }
        }
        return false;
    }

    [System.Serializable]
    public class GOBoolUnityEvent : UnityEvent<GameObject, bool>
    {
    }
}
