using UnityEngine;

/// <summary>
/// On a fist or foot of a fighter: pushes the part it strikes, and so the other living fighter, away
/// by pushDistance, so the two part and meet again (a fighter's parts follow its head through the
/// joints, so the head's body is moved).
/// </summary>
public class RigidbodyPusher : MonoBehaviour
{
    public RagdollController ragdollController;
    public float pushDistance = 1f;

    void OnCollisionEnter2D(Collision2D collision)
    {
        RagdollController other = collision.gameObject.GetComponentInParent<RagdollController>();
        if (ragdollController == null || !ragdollController.isActive || other == null || other == ragdollController || !other.isActive)
        {
            return;
        }
        Vector2 away = ((Vector2)(collision.transform.position - transform.position)).normalized;
        other.Head.GetComponent<Rigidbody2D>().position += away * pushDistance;
    }
}
