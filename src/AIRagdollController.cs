/*
 * Drives a computer fighter by steering its RagdollMoveController toward a 1×1 trigger object, the
 * aim, which it creates and moves around the arena. One strategy object at a time sets the move
 * vector each physics step. When a strategy raises OnChangeStrategy, ChangeStrategy picks the next
 * one by weight and places the aim for it. Touching the aim reaches the current strategy through
 * OnTriggerEnter2D, and the strategy may then move the aim or end itself. Nothing runs until
 * findPlayer has the player's head, and if the player's ragdoll disappears, control is switched
 * off and the search starts again.
 */
using UnityEngine;

public class AIRagdollController : MonoBehaviour {
    public GameObject PlayersHead;

    private float timeforstrategy = 2f;
    /// <summary>
    /// Selection weights read by ChangeStrategy, indexed 0 random, 1 defence, 2 attack, 3 rotate;
    /// Start fills it with a copy of strategiesBaseWeight. With the base values the total is 3.3,
    /// so rotate is picked about 0.3 / 3.3 ≈ 9% of the time and each of the others about 30%.
    /// </summary>
    private float[] strategiesCurrentWeight;
    private float[] strategiesBaseWeight = { 1f, 1f, 1f, 0.3f };
    /// <summary>
    /// Trigger on the separate Aim object; its transform is the target every steering strategy
    /// moves toward, and its size is also the box used to test new aim spots.
    /// </summary>
    private BoxCollider2D aimTrigger;
    private int strategy = -1;
    private int timesinrow = 0;
    /// <summary>
    /// Set once the player's head is known; FixedUpdate does nothing while it is false.
    /// </summary>
    private bool isFound = false;

    private RagdollMoveController currentMoveScript;
    private RagdollController currentController;
    private IStrategy currentStrategy;

    private void Start() {
        currentMoveScript = GetComponent<RagdollMoveController>();
        currentController = transform.parent.GetComponent<RagdollController>();
        // The aim lives on its own root object, not as a child of this fighter, so it can be
        // placed anywhere in world space or attached to the player's head.
        GameObject aim = new GameObject("Aim");
        aimTrigger = aim.AddComponent<BoxCollider2D>();
        aimTrigger.size = Vector2.one;
        aimTrigger.isTrigger = true;
        strategiesCurrentWeight = new float[strategiesBaseWeight.Length];
        System.Array.Copy(strategiesBaseWeight, strategiesCurrentWeight, strategiesBaseWeight.Length);
        // If PlayersHead was not set in the Inspector, this call returns at once and findPlayer
        // picks the first strategy instead.
        ChangeStrategy();
        StartCoroutine(findPlayer());
    }

    private System.Collections.IEnumerator findPlayer() {
        // Polls once per frame until the player's ragdoll exists.
        while (FightersController.instance.playerRagdollController == null) {
            yield return null;
        }
        PlayersHead = FightersController.instance.playerRagdollController.Head;
        // The aim may hang on the player's head, so it is taken off before the player's ragdoll goes.
        FightersController.instance.playerRagdollController.OnRagdollDestroyed += player => {
            if (aimTrigger != null)
                aimTrigger.transform.SetParent(null);
        };
        isFound = true;
        if(currentStrategy == null)     //change strategy only if there's no current strategy
            ChangeStrategy();
        // Movement is handed to the AI only after the target is known.
        currentMoveScript.isControl = true;
    }

    public void ChangeStrategy() {
        // Without a target no strategy can be built; the current one, if any, stays in place.
        if (PlayersHead == null)
            return;
        int nextStrategy = 0;
        float totalWeight = 0f;
        for(int i=0;i<strategiesCurrentWeight.Length;i++) {
            totalWeight += strategiesCurrentWeight[i];
        }
        // Weighted pick: a random point in [0, total] is walked through the weights until it drops
        // to about zero. With weights 1, 1, 1, 0.3 and a draw of 2.5 it goes 1.5, 0.5, -0.5, so
        // strategyIndex ends at 3 and attack, index 2, is chosen; a draw of 3.2 needs the fourth
        // weight and gives rotate.
        float weight = Random.Range(0f, totalWeight);
        int strategyIndex = 0;
        do {
            weight -= strategiesCurrentWeight[strategyIndex++];
        } while (weight > 0.001f);
        nextStrategy = strategyIndex - 1;

        switch (nextStrategy) {
            case 0:
                // The timer passed here does not end this strategy; it ends after a number of aim
                // touches, and each touch before that moves the aim through SetRandomAim.
                this.currentStrategy = new RandomStrategy(currentMoveScript, currentController.totalParameters.maxSpeed, aimTrigger.transform, Random.Range(2f, 7f));
                (this.currentStrategy as RandomStrategy).OnChangeAim += SetRandomAim;
                SetRandomAim();
                break;
            case 1:
                this.currentStrategy = new DefenceStrategy(currentMoveScript, currentController.totalParameters.maxSpeed, aimTrigger.transform, Random.Range(2f, 5f));
                // Defence heads for the opposite quarter of the arena, 20% in from its edges. For
                // an arena from x 0 to 10 and a player at x 3, left of the centre at 5, the aim x
                // is 10 - 2 = 8; y is chosen the same way.
                Vector2 playerPosition = PlayersHead.transform.position;
                Vector2 newAim = Vector2.zero;

                Rect arena = GameController.instance.playingArena;
                if(playerPosition.x < arena.center.x) {
                    newAim.x = arena.xMax - arena.width * 0.2f;
                } else {
                    newAim.x = arena.xMin + arena.width * 0.2f;
                }
                if(playerPosition.y<arena.center.y) {
                    newAim.y = arena.yMax - arena.height * 0.2f;
                } else {
                    newAim.y = arena.yMin + arena.height * 0.2f;
                }

                // A spot overlapping this fighter's own collider would count as reached at once,
                // so a random spot is used instead.
                if (!CheckNewAimCorrectly(newAim)) {
                    SetRandomAim();
                } else {
                    // Detached so the aim no longer follows the player's head if an earlier attack
                    // attached it.
                    aimTrigger.transform.SetParent(null);
                    aimTrigger.transform.position = newAim;
                }

                break;
            case 2:
                float chance = 0.5f;
                this.currentStrategy = new AttackStrategy(currentMoveScript, currentController.totalParameters.maxSpeed, aimTrigger.transform, Random.Range(3f, 9f));
                // Half of the attacks switch to rotating when the aim is reached; the rest ignore
                // touches and run until their timer ends.
                if (Random.Range(0f, 1f) < chance) {
                    (this.currentStrategy as AttackStrategy).OnAimEntered += StartRotationAfterAttack;
                }
                // Parented to the head, the aim stays 3 units above it in the head's local space
                // and follows the player as it moves.
                aimTrigger.transform.SetParent(PlayersHead.transform);
                aimTrigger.transform.localPosition = new Vector3(0, 3f, 0);
                break;
            case 3:
                StartRotate();
                break;
        }
        // Every case, including rotate, reaches this line, so each new strategy can hand control
        // back when it finishes.
        this.currentStrategy.OnChangeStrategy += ChangeStrategy;
    }

    private void StartRotate() {
        // Random.Range(0, 2) on ints gives 0 or 1, so dir is -1 or +1, the two directions
        // RotateStrategy accepts.
        int dir = Random.Range(0, 2) * 2 - 1;
        currentStrategy = new RotateStrategy(currentMoveScript, currentController.totalParameters.maxSpeed,
            aimTrigger.transform, Random.Range(2f, 5f), dir);
    }

    private void StartRotationAfterAttack() {
        // Called from a running attack, outside ChangeStrategy, so it has to subscribe the
        // rotation's end itself.
        StartRotate();
        currentStrategy.OnChangeStrategy += ChangeStrategy;
    }

    private void SetRandomAim() {
        Rect arena = GameController.instance.playingArena;
        Vector3 newAim;
        // Samples the middle 60% of the arena on each axis and repeats until the spot is clear of
        // this fighter's collider.
        do {
            newAim = new Vector3(Random.Range(arena.xMin + arena.width * 0.2f, arena.xMax - arena.width * 0.2f), Random.Range(arena.yMin + arena.height * 0.2f, arena.yMax - arena.height * 0.2f));
        } while (!CheckNewAimCorrectly(newAim));
        aimTrigger.transform.SetParent(null);
        aimTrigger.transform.position = newAim;
    }

    private bool CheckNewAimCorrectly(Vector3 newAim) {
        // A box of the aim's size cast with zero direction acts as an overlap test at that point;
        // only a hit on this object's own Collider2D rejects the spot, and other colliders do not
        // matter.
        RaycastHit2D[] hits = Physics2D.BoxCastAll(newAim, aimTrigger.size, 0f, Vector2.zero);
        foreach(RaycastHit2D hit in hits) {
            if (hit.collider == GetComponent<Collider2D>()) {
                return false;
            }
        }
        return true;
    }

    private void OnDestroy() {
        // The aim is a separate object, so it goes with this fighter.
        if (aimTrigger != null)
            Destroy(aimTrigger.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D coll) {
        // Only touches with this fighter's own aim count; any other trigger is ignored.
        if (coll == aimTrigger) {
            currentStrategy.AimEntered();
        }
    }

    private void FixedUpdate() {
        // Strategy timers stop while a popup is shown or before the player is found.
        if (Game.instance.pausePopup.isShowing || Game.instance.finishPopup.isShowing || !isFound) {
            return;
        }
        // The player's ragdoll is gone, so control is dropped and the search restarts; the current
        // strategy is kept and resumes once a player is found again.
        if(FightersController.instance.playerRagdollController == null && isFound) {
            isFound = false;
            if(currentMoveScript!=null) {
                currentMoveScript.isControl = false;
            }
            StartCoroutine(findPlayer());
            return;
        }
        // Inside FixedUpdate, Unity's Time.deltaTime returns the fixed step, so strategy timers
        // count physics time.
        currentStrategy.FixedUpdate(Time.deltaTime);
    }

    /// <summary>
    /// Contract for a behaviour: FixedUpdate steers and counts its timer, AimEntered reacts to
    /// reaching the aim, and OnChangeStrategy asks the controller for a new strategy.
    /// </summary>
    private interface IStrategy {
        void FixedUpdate(float delta);
        void AimEntered();
        event System.Action OnChangeStrategy;
    }

    private class DefenceStrategy : IStrategy {
        private float timer = 0f;
        private RagdollMoveController moveController;
        private Transform aim;
        private float maxSpeed;
        public DefenceStrategy(RagdollMoveController moveController, float maxSpeed, Transform aim, float timer) {
            this.moveController = moveController;
            this.maxSpeed = maxSpeed;
            this.aim = aim;
            this.timer = timer;
        }

        /// <summary>
        /// Once the timer runs out it asks for a change and stops steering; until then the push
        /// grows with the distance to the aim, scaled by maxSpeed.
        /// </summary>
        public void FixedUpdate(float delta) {
            timer -= delta;
            if (timer <= 0) {
                if (OnChangeStrategy != null) {
                    OnChangeStrategy();
                }
                return;
            }
            moveController.moveVector = (aim.position - moveController.transform.position) * maxSpeed;
        }

        /// <summary>
        /// Reaching the spot also ends defence before its timer does.
        /// </summary>
        public void AimEntered() {
            if (OnChangeStrategy != null) {
                OnChangeStrategy();
            }
        }

        public event System.Action OnChangeStrategy;
    }

    private class AttackStrategy : IStrategy {
        private float timer = 0f;
        private RagdollMoveController moveController;
        private float maxSpeed;
        private Transform aim;

        public AttackStrategy(RagdollMoveController moveController, float maxSpeed, Transform aim,
            float timer) {
            this.moveController = moveController;
            this.maxSpeed = maxSpeed;
            this.aim = aim;
            this.timer = timer;
        }

        public event System.Action OnAimEntered;

        /// <summary>
        /// After expiry the change request fires and this step still steers; ChangeStrategy
        /// replaces this object, so it is not stepped again.
        /// </summary>
        public void FixedUpdate(float delta) {
            timer -= delta;
            if (timer <= 0 && OnChangeStrategy != null) {
                OnChangeStrategy();
            }

            moveController.moveVector = (aim.position - moveController.transform.position) * maxSpeed;
        }

        /// <summary>
        /// With no subscriber, reaching the aim above the head has no effect.
        /// </summary>
        public void AimEntered() {
            if (OnAimEntered != null) {
                OnAimEntered();
            }
        }

        public event System.Action OnChangeStrategy;
    }

    private class RandomStrategy : IStrategy {
        public RandomStrategy(RagdollMoveController moveController, float maxSpeed, Transform aim, float timer) {
            this.moveController = moveController;
            this.aim = aim;
            this.timer = timer;
            this.maxSpeed = maxSpeed;
            // The int overload excludes the upper bound, so 1 to 4 aim moves.
            numberOfChanges = Random.Range(1, 5);
        }

        private float timer;
        private RagdollMoveController moveController;
        private float maxSpeed;
        private Transform aim;

        public event System.Action OnChangeAim;
        private int numberOfChanges;

        /// <summary>
        /// Only steers; the timer is counted but never ends this strategy.
        /// </summary>
        public void FixedUpdate(float delta) {
            timer -= delta;
            moveController.moveVector = (aim.position - moveController.transform.position) * maxSpeed;
        }

        /// <summary>
        /// With numberOfChanges 2, touches one and two move the aim (counts 1 and 0), and the third
        /// (count -1) ends the strategy, so it takes numberOfChanges + 1 touches.
        /// </summary>
        public void AimEntered() {
            numberOfChanges--;
            if (numberOfChanges >= 0) {
                if (OnChangeAim != null) {
                    OnChangeAim();
                }
            } else {
                OnChangeStrategy();
            }
        }

        public event System.Action OnChangeStrategy;
    }

    private class RotateStrategy : IStrategy {
        public RotateStrategy(RagdollMoveController moveController, float maxSpeed, Transform aim,
            float timer, int direction) {
            this.moveController = moveController;
            this.aim = aim;
            this.timer = timer;
            this.maxSpeed = maxSpeed;
            // Any value other than ±1 falls back to 1.
            if (direction != 1 && direction != -1) {
                direction = 1;
            }
            this.direction = direction;
        }

        private float timer;
        private RagdollMoveController moveController;
        private Transform aim;
        private float maxSpeed;
        private int direction;

        public void FixedUpdate(float delta) {
            timer -= delta;
            if (timer <= 0 && OnChangeStrategy != null) {
                OnChangeStrategy();
            }
            // A push 20 units long, tilted 45° from up toward the side given by direction, is
            // converted to world space by the fighter's own rotation and scale, so it keeps the
            // same angle to the body as the body turns.
            Vector3 rotatedUp = Quaternion.AngleAxis(45 * direction, Vector3.forward) * Vector3.up * 20f;
            rotatedUp = moveController.transform.TransformVector(rotatedUp);
            moveController.moveVector = rotatedUp * maxSpeed;
        }

        /// <summary>
        /// Reaching the aim has no effect on rotation; only the timer ends it.
        /// </summary>
        public void AimEntered() {
            Debug.Log("Aim Entered (Rotate)");
        }

        public event System.Action OnChangeStrategy;
    }
}
