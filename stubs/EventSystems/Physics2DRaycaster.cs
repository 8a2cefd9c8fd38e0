// Stands in for UnityEngine.EventSystems.Physics2DRaycaster: marks a camera whose 2D colliders
// take pointer events; it has no behaviour of its own.
namespace UnityEngine.EventSystems
{
    public class Physics2DRaycaster : MonoBehaviour
    {
    }
}
