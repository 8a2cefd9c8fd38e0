using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Class for control ragdoll. Player and enemies have similar ragdolls
/// </summary>
public class RagdollController : MonoBehaviour
{
	/// <summary>
	/// Fighters indicator
	/// </summary>
	public SpriteRenderer indicator;

	/// <summary>
	/// Sprite of player index
	/// </summary>
	public Sprite playerIndicator;

	/// <summary>
	/// Sprite of enemy indicator
	/// </summary>
	public Sprite enemyIndicator;

	/// <summary>
	/// team's numver (player is 1, enemy is 2)
	/// </summary>
	public int team;

	/// <summary>
	/// base stickman parameters
	/// </summary>
	private RagdollParameters _baseParameters;

	/// <summary>
	/// additional stickman parameters
	/// </summary>
	private RagdollParameters _additionalParameters;

	/// <summary>
	/// full sickman parameters
	/// </summary>
	private RagdollParameters _totalParameters;

	/// <summary>
	/// renderers for power of stickman
	/// </summary>
	public SpriteRenderer[] sr_power;

	/// <summary>
	/// renderers for shield effect of stickman.
	/// </summary>
	public SpriteRenderer[] sr_shield;
	/// <summary>
	/// hingejoint connected left arm with body
	/// </summary>
	public HingeJoint2D leftHandJoint;
	/// <summary>
	/// hingejoint connected right hand with body
	/// </summary>
	public HingeJoint2D rightHandJoint;
	/// <summary>
	/// hingejoint connected left thigh with body
	/// </summary>
	public HingeJoint2D leftLegJoint;
	/// <summary>
	/// hingejoint connected right thigh with body
	/// </summary>
	public HingeJoint2D rightLegJoint;

	/// <summary>
	/// Head of character with coordinator script
	/// </summary>
	public GameObject Head;

	/// <summary>
	/// body of character with destroy script
	/// </summary>
	public GameObject Body;

	/// <summary>
	/// left arm of character with limit adder script
	/// </summary>
	public GameObject LeftArm;

	/// <summary>
	/// right arm of character with limit adder script
	/// </summary>
	public GameObject RightArm;

	/// <summary>
	/// left hand of character with limit remover script
	/// </summary>
	public GameObject LeftHand;

	/// <summary>
	/// right hand of character with limit remover script
	/// </summary>
	public GameObject RightHand;

	/// <summary>
	/// left thigh of character with limit adder script
	/// </summary>
	public GameObject LeftLeg;
	/// <summary>
	/// right thigh of character with limit adder script
	/// </summary>
	public GameObject RightLeg;
	/// <summary>
	/// left shin of character with limit remover script
	/// </summary>
	public GameObject LeftShin;
	/// <summary>
	/// right shin of character with limit remover script
	/// </summary>
	public GameObject RightShin;

	/// <summary>
	/// groups of fill rectangles
	/// </summary>
	fillerScript[] fillers;

	/// <summary>
	/// representaton of characterparts
	/// </summary>
	private RagdollPart[] ragdollParts;

	/// <summary>
	/// sprite renderers of sprites showing stripe of fist
	/// </summary>
	public SpriteRenderer leftHandStripe, rightHandStripe;
	/// <summary>
	/// sprite renderers of sprites showing stripe of foot
	/// </summary>
	public SpriteRenderer leftLegStripe, rightLegStripe;

	/// <summary>
	/// sprite renderers of sprites showing stripe on body
	/// </summary>
	public SpriteRenderer bodyStripe, headStripe;

	/// <summary>
	/// all joints of ragdoll
	/// </summary>
	private Joint2D[] joints;

	/// <summary>
	///temporary variable for saving motor of joint
	/// </summary>
	private JointMotor2D tempMotor;
	/// <summary>
	/// mode of fists state(1=super;0=normal)
	/// </summary>
	private int handMode;
	/// <summary>
	/// mode of leg state(1=super;0=normal)
	/// </summary>
	private int legMode;
	/// <summary>
	/// duration of superattack of fists
	/// </summary>
	private float timeforhand = 5f;
	/// <summary>
	/// duration of superattack of foot
	/// </summary>
	private float timeforleg = 5f;
	/// <summary>
	/// timer of time for superattacks(decreased every frame) of fists
	/// </summary>
	private float handTimer;
	/// <summary>/// timer of time for superattacks(decreased every frame) of foot
	/// </summary>
	private float legTimer;
	/// <summary>
	/// count of turns on angle by superattack of left fist
	/// </summary>
	private int prev_dif_lefthand;
	/// <summary>
	/// count of turns on angle by superattack of right fist
	/// </summary>
	private int prev_dif_righthand;
	/// <summary>
	/// count of turns on angle by superattack of left foot
	/// </summary>
	private int prev_dif_leftleg;
	/// <summary>
	/// count of turns on angle by superattack of right foot
	/// </summary>
	private int prev_dif_rightleg;
	/// <summary>
	/// temporary variable for diference before and after superattacks on fist
	/// </summary>
	private int dif;
	/// <summary>
	/// temporary variable for joint limits of joins at fists
	/// </summary>
	private JointAngleLimits2D tempLimits;

	/// <summary>
	/// duration of shield state (in seconds)
	/// </summary>
	private const float shieldTime = 5;
	/// <summary>
	/// turn on/off shield effect
	/// </summary>
	private bool _isShield = false;

	/// <summary>
	/// duration of rage
	/// </summary>
	private const float rageTime = 5;
	/// <summary>
	/// turn on/off rage effect
	/// </summary>
	private bool _isRageMode = false;
	///<summary>
	///flag that allows to resurrect after death
	///</summary>
	public bool isResurrectable = false;

	private bool _isActive = true;
	/// <summary>
	/// If ragdoll is controlled by player, as active state
	/// </summary>
	/// <value>if <c>true</c> active state is on.</value>
	public bool isActive { 
		get{
			return _isActive;
		}
		set{
			_isActive = value;
			// Setting this also toggles player control on the head's RagdollMoveController, so
			// Head must be assigned before the first assignment.
			Head.GetComponent<RagdollMoveController>().isControl = value;
		} 
	}
	/// <summary>
	/// get and set ragdoll parameters
	/// </summary>
	/// <value>ragdoll parameters</value>
	public RagdollParameters baseParameters{
		get{
			return _baseParameters;
		}
		set{
			_baseParameters = value;
			// Total parameters are recomputed on every assignment, so base and additional
			// parameters must both be set before totalParameters is read.
			UpdateTotalParameters();
		}
	}
	/// <summary>
	/// additional parameters of character from bonus items
	/// </summary>
	/// <value>additional parameters</value>
	public RagdollParameters additionalParameters{
		get{
			return _additionalParameters;
		}
		set{
			_additionalParameters = value;
			UpdateTotalParameters();
		}
	}

	/// <summary>
	/// update parameters of your stickman using base and additional parameters 
	/// </summary>
	void UpdateTotalParameters(){
		// The operator + on RagdollParameters combines base and bonus values; this runs whenever
		// either side changes.
		_totalParameters = _baseParameters + additionalParameters;
	}

	/// <summary>
	/// full parameters of your character
	/// </summary>
	/// <value>total parameters</value>
	public RagdollParameters totalParameters{
		get{
			return _totalParameters;
		}
	}

	/// <summary>
	/// on/off shield effect for ragdollController
	/// </summary>
	public bool isShield{
		get{
			return _isShield;
		}
		set{
			// Only a real change toggles the renderers; turning the shield on again while it is
			// already on does not reset the timer.
			if (_isShield != value) {
				_isShield = value;
				foreach(var sr in sr_shield)
					sr.enabled = _isShield;
				if(value){
					// Each activation restarts the shield countdown at shieldTime (5 seconds).
					currentShieldTimer = shieldTime;
				}
			}
		}
	}

	/// <summary>
	/// on/off rage effect for ragdollController 
	/// </summary>
	public bool isRageMode{
		get{
			return _isRageMode;
		}
		set{
			_isRageMode = value;
			foreach(var sr in sr_power)
				sr.enabled = _isRageMode;
			// Each activation restarts the rage countdown at rageTime (5 seconds).
			if(value)
				currentRageTimer = rageTime;
		}
	}

	/// <summary>
	/// current health
	/// </summary>
	private float _health = 100;
	/// <summary>
	/// Event on ragdoll is selected for destroy (before animation stop and collider destroy).
	/// </summary>
	public event Action<RagdollController> OnStartDestroyRagdoll;
	/// <summary>
	/// Event on ragdoll destroy.
	/// </summary>
	public event Action<RagdollController> OnRagdollDestroyed;
	public event Action<float> OnHealthChanged;

	/// <summary>
	/// set indicator spirte as player indicator
	/// </summary>
	public void setPlayer()
	{
		indicator.sprite = playerIndicator;
	}

	/// <summary>
	/// set indicator spirte as enemy indicator
	/// </summary>
	public void setEnemy()
	{
		indicator.sprite = enemyIndicator;
	}

	/// <summary>
	/// current damage of your ragdoll 
	/// </summary>
	/// <value>current damage</value>
	public float damage{ 
		get{
			// Damage is measured against the total maximum health, for example maxHealth 120 with
			// health 90 gives damage 30.
			return totalParameters.maxHealth - _health;
		}
	}

	/// <summary>
	/// current health [0:maxHealth]
	/// </summary>
	/// <value>current health</value>
	public float health{
		get{
			return _health;
		}
		private set{
			// Listeners receive the requested value before clamping, so they may see a value above
			// maxHealth or below zero.
			if(OnHealthChanged != null)
				OnHealthChanged(value);
			_health = value;
			if(_health <= 0){
				// At zero or below the body leaves the camera list and KillCharacter runs;
				// repeated hits after death are stopped by the isActive check inside it.
				CameraScaler.RemoveObjectFromList(Body);
				KillCharacter();
			}
			// Clamping happens after the death check, so overhealing never triggers death
			// handling.
			if(_health > totalParameters.maxHealth){
				_health = totalParameters.maxHealth;
			}
			// The fill fraction is damage over maxHealth, for example 30 / 120 gives 0.25; fillers
			// are found in Start, so this setter must not run before Start.
			float fill = damage / totalParameters.maxHealth;
			foreach(fillerScript filler in fillers){
				filler.UpdateFill(fill);
			}
		}
	}

	/// <summary>
	/// Heal to value (0 [health] 100)
	/// </summary>
	public void HealPercent(float value){
		GameVaraibles.instance.HealSound.PlayOneShot();
		// The percentage uses base maxHealth, not the total, so bonus health does not raise the
		// amount healed; for example base 100 with value 15 heals 15.
		health += baseParameters.maxHealth * value / 100f;
	}

	/// <summary>
	/// Encrease damage to damage value.
	/// </summary>
	/// <param name="damage">Damage.</param>
	public void RecieveDamage(float damage){
		// Damage to a dead ragdoll is ignored.
		if(health > 0){
			// On levels 1 to 3 the player's team (1) loses a flat 0.5 per hit whatever the
			// incoming damage.
			if (StickmanLevelManager.currentLevelNumber < 4 && team == 1)
			{
				health -= 0.5f;
			}
			else 
			{
				health -= damage;
			}
		}
	}

	/// <summary>
	/// Actions on killed character.
	/// </summary>
	private void KillCharacter(){
		// Guards against running twice; the ragdoll stays inactive until a resurrect completes.
		if (!isActive) {
			return;
		}

		if (OnStartDestroyRagdoll != null) {
			OnStartDestroyRagdoll(this);
		}
		// Disabling joints and moving parts to the RagdollEmpty layer makes the body go limp and
		// stop colliding with fighters.
		isActive = false;
		foreach (Joint2D j in joints) {
			j.enabled = false;
		}

		int layer = LayerMask.NameToLayer("RagdollEmpty");
		foreach (RagdollPart part in ragdollParts) {
			part.gameObject.layer = layer;
		}

		// A resurrectable stickman keeps its parts until DestroyResurrectableDoll is called.
		if(!isResurrectable)
			DestroyDoll();
	}

	/// <summary>
	/// Destroy ragdoll of resurrectable stickman
	/// </summary>
	public void DestroyResurrectableDoll(){
		DestroyDoll();
	}

	/// <summary>
	/// Destroy ragdoll and game object
	/// </summary>
	private void DestroyDoll(){
		// The counter must be set before any part starts destroying, because each part calls
		// PartDestroyed when it finishes.
		undestroyedPart = ragdollParts.Length;
		foreach (var part in ragdollParts) {
			part.DestroyPart(PartDestroyed);
		}
	}

	/// <summary>
	/// Call when one ragdollPart destroyed
	/// </summary>
	private void PartDestroyed(){
		undestroyedPart--;
		// The master object is destroyed only after the last part has faded out.
		if (undestroyedPart == 0) {
			DestroyMaster();
		}
	}

	/// <summary>
	/// Count of currently frozen parts of ragdoll after destroy
	/// </summary>
	private int undestroyedPart;
	/// <summary>
	/// Standart percent of heal after resurrect
	/// </summary>
	public const float standartHeal = 15f;

	/// <summary>
	/// Part position before resurrect. Used during resurrect animation.
	/// </summary>
	private Vector3[] beforeResurrectPartPosition;
	/// <summary>
	/// Part rotation before resurrect. Used during resurrect animation.
	/// </summary>
	private Vector3[] beforeResurrectPartRotation;
	/// <summary>
	/// Part position in stand state. Used during resurrect animation.
	/// </summary>
	private Vector3[] startPartsPositions;
	/// <summary>
	/// Part rotation in stand state. Used during resurrect animation.
	/// </summary>
	private Vector3[] startPartsRotations;
	/// <summary>
	/// resurrect ragdoll
	/// </summary>
	/// <param name="health">start health after resurrect</param>
	public void Resurrect(float health){
		// Only a dead stickman (health at or below zero) can be resurrected.
		if(this.health > 0){
			Debug.LogError("Stickman has flag isActive is true. Can not resurrect active stickman");
			return;
		}

		var ignoreLayer = LayerMask.NameToLayer("Ignore Raycast");
		beforeResurrectPartPosition = new Vector3[ragdollParts.Length];
		beforeResurrectPartRotation = new Vector3[ragdollParts.Length];
		for (int i = 0; i < ragdollParts.Length; i++) {
			// Parts become kinematic and ignore raycasts so the tween can place them without
			// physics fighting it.
			ragdollParts[i].GetComponent<Rigidbody2D>().isKinematic = true;
			beforeResurrectPartPosition[i] = ragdollParts[i].transform.localPosition;
			beforeResurrectPartRotation[i] = ragdollParts[i].transform.localEulerAngles;
			ragdollParts[i].gameObject.layer = ignoreLayer;
		}

		// A 2-second eased tween from 0 to 1 blends each part from its fallen pose to the standing
		// pose saved in Start.
		LeanTween.value(
			gameObject, 
			0f, 
			1f, 
			2f
		).setOnUpdate(ResurrectUpdateCallback)
		.setEase(LeanTweenType.easeInOutQuart)
		.setOnComplete(FinishResurrect, health);
		CameraScaler.AddObjectToList(Body.transform);
	}

	/// <summary>
	/// Update part position and rotation during resurrect animation.
	/// </summary>
	/// <param name="value">Value.</param>
	private void ResurrectUpdateCallback(float value){
		for (int i = 0; i < ragdollParts.Length; i++) {
			ragdollParts[i].transform.localPosition = Vector3.Lerp(beforeResurrectPartPosition[i], startPartsPositions[i], value);
			ragdollParts[i].transform.localEulerAngles = Vector3.Lerp(beforeResurrectPartRotation[i], startPartsRotations[i], value);
		}
	}

	/// <summary>
	/// Finish resurrect animation
	/// </summary>
	/// <param name="health">Health.</param>
	private void FinishResurrect(object health){
		// The boxed float passed to setOnComplete is unboxed here, so the argument given to
		// Resurrect must be a float.
		StartCoroutine(ActivateCoroutine((float)health));
	}

	/// <summary>
	/// Activates the coroutine wich detect, collide enemy
	/// </summary>
	/// <returns>The coroutine.</returns>
	/// <param name="health">Health to arrive.</param>
	IEnumerator ActivateCoroutine(float health){
		CircleCollider2D coll = GetComponent<CircleCollider2D>();
		Bounds collBounds = coll.bounds;

		string[] layerNames = new string[5];//enemy has 4 layers + 1 layer for effects. include collision for effect layer
		int index = 0;
		// Names Ragdoll1 to Ragdoll6 are produced and this fighter's own layer is skipped, leaving
		// five names that fill the array; if the fighter's layer is not one of them, the sixth
		// name overflows the array.
		for (int i = 0; i < layerNames.Length + 1; i++) {
			string layerName = string.Format("Ragdoll{0}", i + 1);
			if (!layerName.Equals(LayerMask.LayerToName(gameObject.layer))) {
				layerNames[index++] = layerName;
			}
		}
		int layers = LayerMask.GetMask(layerNames);
		Vector2 point = collBounds.center;
		float radius = collBounds.extents.x;
		Collider2D[] colliders = null;
		// Reactivation waits frame by frame until no other fighter overlaps this collider, so the
		// revived body does not spawn inside anyone.
		do {
			colliders = Physics2D.OverlapCircleAll(point, radius, layers);

			if (colliders != null) {
				print("colliders lenght = " + colliders.Length);
				foreach (Collider2D c in colliders) {
					print(c.name);
				}
			}
			else {
				print("colliders null");
			}
			yield return null;
		} while (colliders.Length > 0);
		foreach (Joint2D j in joints) {
			j.enabled = true;
		}

		foreach (RagdollPart part in ragdollParts) {
			part.GetComponent<Rigidbody2D>().isKinematic = false;
			part.gameObject.layer = gameObject.layer;
		}

		// Health is restored only after joints and layers are back, so a later death runs the kill
		// logic on a fully working ragdoll.
		this.health = health;
	
		isActive = true;
	}

	/// <summary>
	/// Call when last part of ragdoll destroyed
	/// </summary>
	private void DestroyMaster(){
		string layerName = LayerMask.LayerToName(gameObject.layer);
		// The layer number is the last character of the layer name, for example Ragdoll3 gives 3;
		// this only works for single-digit suffixes.
		int layerNumber = int.Parse(layerName.Substring(layerName.Length - 1));
		FightersController.instance.ReturnLayerNumberToFree(layerNumber);

		if(OnRagdollDestroyed != null)
			OnRagdollDestroyed(this);
		Destroy(gameObject);
	}


	/// <summary>
	/// turn off superattack animation for hands and feet
	/// </summary>
	public void FinishSuperHit() {
		if (handMode == 1) {
			slowarm();
		}
		if (legMode == 1) {
			slowleg();
		}
	}


	// Use this for initialization
	void Start () {
		fillers = GetComponentsInChildren<fillerScript> ();
		joints = GetComponentsInChildren<Joint2D> ();
		ragdollParts = GetComponentsInChildren<RagdollPart>();

		isShield = false;
		isRageMode = false;

		DamageDealer[] dDealers = GetComponentsInChildren<DamageDealer>();
		foreach (var dealer in dDealers) {
			dealer.ragdollController = this;
		}
		DamageCatcher[] dCatchers = GetComponentsInChildren<DamageCatcher>();
		foreach (var catcher in dCatchers) {
			catcher.ragdollController = this;
		}
		RigidbodyPusher[] pushers = GetComponentsInChildren<RigidbodyPusher>();
		foreach (var pusher in pushers) {
			pusher.ragdollController = this;
		}

		// The standing pose is captured once at Start and is used as the target of every resurrect
		// animation.
		startPartsPositions = new Vector3[ragdollParts.Length];
		startPartsRotations = new Vector3[ragdollParts.Length];
		for (int i = 0; i < ragdollParts.Length; i++) {
			startPartsPositions[i] = ragdollParts[i].transform.localPosition;
			startPartsRotations[i] = ragdollParts[i].transform.localEulerAngles;
		}
	}

	/// <summary>
	/// initialize (set current health as max health)
	/// </summary>
	public void Init(){
		_health = totalParameters.maxHealth;
	}

	/// <summary>
	/// turn on/off motor with changing parameters
	/// </summary>
	/// <param name="thisjoint">changing joint</param>
	/// <param name="speed">new motor speed</param>
	/// <param name="isTurnOn">if <c>true</c> isTurnOn = motor is ON.</param>
	private void setmotor(HingeJoint2D thisjoint, float speed, bool isTurnOn = true) {
		if (isTurnOn)
		{
			thisjoint.useLimits = false;
			tempMotor = thisjoint.motor;
			// A fixed torque of 500 drives the spinning attack; limits are switched off so the
			// limb can turn a full circle.
			tempMotor.maxMotorTorque = 500;
			tempMotor.motorSpeed = speed;
			thisjoint.motor = tempMotor;
			thisjoint.useMotor = true;
		}
		else {
			thisjoint.useLimits = true;
			thisjoint.useMotor = false;
		}
	}

	/// <summary>
	/// turn on superattack for arms
	/// </summary>
	public void startarm()
	{
		setmotor(leftHandJoint, -1000, true);
		setmotor(rightHandJoint, +1000, true);
		handMode = 1;
		handTimer = timeforhand;
	}

	/// <summary>
	/// turn on superattack for foots
	/// </summary>
	public void startleg()
	{
		setmotor(leftLegJoint, -1000, true);
		setmotor(rightLegJoint, +1000, true);
		legMode = 1;
		legTimer = timeforleg;
	}


	/// <summary>
	/// turn off superattack for arms
	/// </summary>
	public void slowarm(){
		// Floor of jointAngle/360 counts completed turns. The limits are shifted by the new turns
		// since the last stop, for example from 1 to 3 turns gives dif 2 and a shift of 720
		// degrees, so the arm stops near its current angle and does not spin back.
		dif = Mathf.FloorToInt(leftHandJoint.jointAngle/360) - prev_dif_lefthand;
		tempLimits = leftHandJoint.limits;
		tempLimits.max += 360 * dif;
		tempLimits.min += 360 * dif;
		leftHandJoint.limits = tempLimits;
		prev_dif_lefthand += dif;

		dif = Mathf.FloorToInt(rightHandJoint.jointAngle/360) - prev_dif_righthand;
		tempLimits = rightHandJoint.limits;
		tempLimits.max += 360 * dif;
		tempLimits.min += 360 * dif;
		rightHandJoint.limits = tempLimits;
		prev_dif_righthand += dif;
		setmotor(leftHandJoint, -1000, false);
		setmotor(rightHandJoint, +1000, false);
		handMode = 0;
	}

	/// <summary>
	/// turn off superattack for feet
	/// </summary>
	public void slowleg()
	{
		dif = Mathf.FloorToInt(leftLegJoint.jointAngle / 360) - prev_dif_leftleg;
		tempLimits = leftLegJoint.limits;
		tempLimits.max += 360 * dif;
		tempLimits.min += 360 * dif;
		leftLegJoint.limits = tempLimits;
		prev_dif_leftleg += dif;

		dif = Mathf.FloorToInt(rightLegJoint.jointAngle / 360) - prev_dif_rightleg;
		tempLimits = rightLegJoint.limits;
		tempLimits.max += 360 * dif;
		tempLimits.min += 360 * dif;
		rightLegJoint.limits = tempLimits;
		prev_dif_rightleg += dif;
		setmotor(leftLegJoint, -1000, false);
		setmotor(rightLegJoint, +1000, false);
		legMode = 0;
	}

	/// <summary>
	/// processing time for superattack/shield/rage
	/// </summary>
	void Update () 
	{
		// Timers freeze while the pause popup is shown or the fighter is dead.
		if(!isActive || Game.instance.pausePopup.isShowing)
			return;
		if (handMode == 1)
		{
			// The looping sound is restarted whenever it is not playing, so it keeps going for the
			// whole super-attack.
			if(!GameVaraibles.instance.FistSound.GetComponent<AudioSource>().isPlaying){
				GameVaraibles.instance.FistSound.PlayLoop();
			}
			handTimer -= Time.deltaTime;
			if (handTimer <= 0)
			{
				GameVaraibles.instance.FistSound.Stop();
				slowarm();
			}
		}
		if (legMode == 1)
		{
			if(!GameVaraibles.instance.FootSound.GetComponent<AudioSource>().isPlaying){
				GameVaraibles.instance.FootSound.PlayLoop();
			}
			legTimer -= Time.deltaTime;
			if (legTimer <= 0)
			{
				GameVaraibles.instance.FootSound.Stop();
				slowleg();
			}
		}
		if(_isShield) {
			currentShieldTimer -= Time.deltaTime;
			if(currentShieldTimer <= 0) {
				isShield = false;
			}
		}
		if(_isRageMode) {
			currentRageTimer -= Time.deltaTime;
			if(currentRageTimer <= 0) {
				isRageMode = false;
			}
		}
	}

	/// <summary>
	/// remaining time of shield for this stickman
	/// </summary>
	private float currentShieldTimer = shieldTime;
	/// <summary>
	/// remaining time of rage for this stickman
	/// </summary>
	private float currentRageTimer = rageTime;
	
}
