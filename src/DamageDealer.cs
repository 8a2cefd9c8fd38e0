/*
 * Turns collisions of this body part into damage: a hit on a part that carries a DamageCatcher of
 * a ragdoll on another team is passed to FightersController.DealDamage.
 */
using UnityEngine;

public class DamageDealer : MonoBehaviour {
    public RagdollController ragdollController {
        get { return _ragdollController; }
        // Only on an actual change, the new owner is also given to a HitSoundManager on the same
        // object, if there is one.
        set {
            if(_ragdollController != value) {
                _ragdollController = value;
                HitSoundManager sound = GetComponent<HitSoundManager>();
                if(sound) {
                    sound.ragdollController = _ragdollController;
                }
            }
        }
    }
	public float damageMultiplyer = 1f;

    private RagdollController _ragdollController;

	void OnCollisionEnter2D(Collision2D coll) {
		DamageCatcher catcher = coll.gameObject.GetComponent<DamageCatcher>();
		// Parts without an owner, plain colliders and same-team hits are all skipped.
		if(ragdollController != null && catcher != null && catcher.ragdollController != null && ragdollController.team != catcher.ragdollController.team) {
            FightersController.DealDamage(this, catcher, coll);
        }
	}
}
