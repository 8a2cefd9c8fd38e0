/*
 * Marks a body part that can be hit, linking it to its ragdoll and a damage factor.
 */
using UnityEngine;

public class DamageCatcher : MonoBehaviour {    
	public RagdollController ragdollController;

    public float damageMultiplyer;
}
