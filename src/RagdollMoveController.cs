using UnityEngine;

/// <summary>
/// On a fighter's head, the body its other parts hang on: while controlled, the head moves by
/// moveVector, at most at the fighter's maxSpeed, and stays inside the playing arena (its walls);
/// otherwise it stands still. An enemy's AI sets moveVector; the player's points at the pointer
/// while it is held on the screen.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class RagdollMoveController : MonoBehaviour
{
    public bool isControl;
    public Vector2 moveVector;

    void FixedUpdate()
    {
        Rigidbody2D body = GetComponent<Rigidbody2D>();
        if (!isControl)
        {
            body.velocity = Vector2.zero;
            return;
        }
        float maxSpeed = transform.parent.GetComponent<RagdollController>().totalParameters.maxSpeed;
        if (GetComponent<AIRagdollController>() == null)
        {
            moveVector = Vector2.zero;
            if (Input.GetMouseButton(0))
            {
                moveVector = ((Vector2)(Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position)) * maxSpeed;
            }
        }
        Vector2 velocity = moveVector;
        if (velocity.magnitude > maxSpeed)
        {
            velocity = velocity.normalized * maxSpeed;
        }
        body.velocity = velocity;
        Rect arena = GameController.instance.playingArena;
        body.position = new Vector2(Mathf.Clamp(body.position.x, arena.xMin, arena.xMax), Mathf.Clamp(body.position.y, arena.yMin, arena.yMax));
    }
}
