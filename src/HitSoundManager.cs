using UnityEngine;

public class HitSoundManager : MonoBehaviour
{
    public RagdollController ragdollController;

    void OnCollisionEnter2D(Collision2D collision) { throw new System.NotImplementedException("The fight (issue 9)"); }
}
