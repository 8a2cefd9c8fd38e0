using UnityEngine;

public class RagdollMoveController : MonoBehaviour
{
    public bool isControl;
    public Vector2 moveVector;

    void FixedUpdate() { throw new System.NotImplementedException("The fight (issue 9)"); }
}
