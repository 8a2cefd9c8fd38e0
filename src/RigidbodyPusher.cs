using UnityEngine;

public class RigidbodyPusher : MonoBehaviour
{
    public RagdollController ragdollController;

    void OnCollisionEnter2D(Collision2D collision) { throw new System.NotImplementedException("The fight (issue 9)"); }
}
