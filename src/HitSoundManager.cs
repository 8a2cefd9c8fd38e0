using UnityEngine;

/// <summary>
/// On a fist or foot of a fighter: plays the fist sound (hands) or the foot sound (other parts) when
/// it strikes another fighter.
/// </summary>
public class HitSoundManager : MonoBehaviour
{
    public RagdollController ragdollController;

    void OnCollisionEnter2D(Collision2D collision)
    {
        RagdollController other = collision.gameObject.GetComponentInParent<RagdollController>();
        if (ragdollController == null || !ragdollController.isActive || other == null || other == ragdollController)
        {
            return;
        }
        bool fist = gameObject == ragdollController.LeftHand || gameObject == ragdollController.RightHand;
        (fist ? GameVaraibles.instance.FistSound : GameVaraibles.instance.FootSound).PlayOneShot();
    }
}
