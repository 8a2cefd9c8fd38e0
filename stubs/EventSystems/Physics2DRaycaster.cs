// Stands in for UnityEngine.EventSystems.Physics2DRaycaster: a marker only. The game adds it to its
// camera, but nothing reads it (the host hands clicks and drags to objects directly).
namespace UnityEngine.EventSystems
{
    public class Physics2DRaycaster : MonoBehaviour
    {
    }
}
