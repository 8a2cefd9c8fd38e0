/*
 * Holds a fighter's six integer stats, and the + operator combines two sets field by field.
 */
using UnityEngine;

public struct RagdollParameters {
    public int attack;
    public int defence;
    public int maxHealth;
    public int rage;
    public int block;
    public int maxSpeed;
    public RagdollParameters(
        int attack, 
        int defence,
        int maxHealth,
        int rage,
        int block,
        int maxSpeed) {
        
        this.attack = attack;
        this.defence = defence;
        this.maxHealth = maxHealth;
        this.rage = rage;
        this.block = block;
        this.maxSpeed = maxSpeed;
    }

    /// <summary>
    /// Each sum is clamped at zero, so a negative modifier can lower a stat but never push it below
    /// zero: attack 5 plus -8 gives 0. There is no upper clamp.
    /// </summary>
    public static RagdollParameters operator +(RagdollParameters ragdoll1, RagdollParameters ragdoll2) {
        return new RagdollParameters(
            Mathf.Max(0, ragdoll1.attack + ragdoll2.attack),
            Mathf.Max(0, ragdoll1.defence + ragdoll2.defence),
            Mathf.Max(0, ragdoll1.maxHealth + ragdoll2.maxHealth),
            Mathf.Max(0, ragdoll1.rage + ragdoll2.rage),
            Mathf.Max(0, ragdoll1.block + ragdoll2.block),
            Mathf.Max(0, ragdoll1.maxSpeed + ragdoll2.maxSpeed));
    }
}
