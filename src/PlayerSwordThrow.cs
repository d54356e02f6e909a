/*
 * Runs the player's sword throw as a three-state cycle. Pressing the throw button starts charging
 * at initialChargeForce, and holding it raises the force at chargeRate up to maxChargeForce while
 * the LineRenderer draws the predicted arc. Releasing launches the spawned sword through
 * SwordController along the aim direction, and another press in Waiting recalls it. Every frame,
 * in any state, the gravity axis and button input are also passed to SwordController.Attract, and
 * SwordInHand tells SwordAttack whether a swing is allowed.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class PlayerSwordThrow : MonoBehaviour {
	
	/// <summary>
	/// Charging still counts as holding the sword for SwordInHand; only Waiting means it has left
	/// the player.
	/// </summary>
	private enum ThrowState {
		AbleToThrow,
		Charging,
		Waiting
	}
	
	public MeshRenderer swordHeldByPlayer;

	private ThrowState throwState;
	private string swordThrowButton = "SwordThrow";
	private string swordGravityButton = "SwordGravity";

	//Prefabs
	public GameObject swordPrefab;

	//Components
	private SwordController swordController;
	/// <summary>
	/// Reset to initialChargeForce on each press and capped at maxChargeForce; with the defaults it
	/// climbs from 50 to 100 over one second of holding.
	/// </summary>
	private float currentChargeForce;
	public float maxChargeForce = 100;
	public float initialChargeForce = 50;
	public float chargeRate = 50;
	/// <summary>
	/// Used only for the preview arc, and converted into the player's local space before plotting.
	/// </summary>
	private Vector3 swordGravity = new Vector3(0, -20, 0);
	/// <summary>
	/// Unit-length default aim, up and forward in local space, about (0, 0.447, 0.894).
	/// </summary>
	private Vector3 swordVector = new Vector3(0, 1, 2).normalized;
	public Vector3 AimingVector { get; set; }
	
	//GameObjects
	private PlayerController playerController;
	private Animator playerAnimator;
	private SurfaceGravity surfaceGravity;

	//Aiming Components
	private LineRenderer lineRenderer;
	public float rayDistance = 10;
	public int parabolaVertexCount = 30;
	public float parabolaTimeInterval = 0.05f;
	
	void Awake() {
		// The sword is spawned at the world origin as its own object; SwordController.Start moves
		// it onto the player.
		GameObject swordObject = Instantiate(swordPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		swordController = swordObject.GetComponentInChildren<SwordController>();
		// Requires this object's parent to carry a PlayerController.
		playerController = transform.parent.GetComponent<PlayerController>();
		surfaceGravity = playerController.GetComponent<SurfaceGravity>();
		playerAnimator = GetComponentInChildren<Animator>();
	}

	void Start () {
		SetUpLineRenderer();
		
		throwState = ThrowState.AbleToThrow;

		AimingVector = swordVector;
	}
	
	private void SetUpLineRenderer () {
		lineRenderer = GetComponent<LineRenderer>();
		lineRenderer.SetVertexCount(parabolaVertexCount);
		// Local space is needed because UpdateLineRenderer plots offsets relative to this object.
		lineRenderer.useWorldSpace = false;
		lineRenderer.enabled = false;
	}
	
	private void UpdateLineRenderer () {
		// Each vertex is p(t) = v·t + g·t²/2. For example, vertex 10 has t = 0.5, and with force
		// 50 and an upright player it lands at (0, 11.2 - 2.5, 22.4).
		Vector3 localSwordGravity = playerController.transform.InverseTransformDirection(swordGravity);
		for (int i = 0; i < parabolaVertexCount; i++) {
			float time = i*parabolaTimeInterval;
			float sqrTime = time*time;
			Vector3 intervalVelocity = AimingVector * currentChargeForce * time;
			Vector3 intervalGravity = localSwordGravity*sqrTime/2;
			lineRenderer.SetPosition(i, intervalVelocity+intervalGravity);
		}
	}

	void Update () {
		switch (throwState){
		case ThrowState.AbleToThrow:
			if (Input.GetButtonDown(swordThrowButton) || Input.GetButtonDown(Controls.SwordThrow)) {
				throwState = ThrowState.Charging;
				currentChargeForce = initialChargeForce;
				// The arc is drawn before it is enabled, so the first visible frame shows the
				// current arc rather than the previous throw's vertices.
				UpdateLineRenderer();
				lineRenderer.enabled = true;
			}
			break;
		case ThrowState.Charging:
			UpdateLineRenderer();
			// The force grows after drawing, so the preview trails the real force by one frame's
			// increase.
			currentChargeForce = Mathf.Min(currentChargeForce + Time.deltaTime * chargeRate, maxChargeForce);
			if (Input.GetButtonUp(swordThrowButton) || Input.GetButtonUp(Controls.SwordThrow)) {
				swordHeldByPlayer.enabled = false;
				lineRenderer.enabled = false;
				// AimingVector is local, so it is converted to world space to match the previewed
				// direction.
				swordController.ThrowSword(transform.TransformDirection(AimingVector) * currentChargeForce);
				throwState = ThrowState.Waiting;
				playerAnimator.SetTrigger("Throw");
			}
			break;
		case ThrowState.Waiting:
			if (Input.GetButtonDown(swordThrowButton) || Input.GetButtonDown(Controls.SwordThrow)) {
				ReturnSword();
			}
			break;
		}

		// Axis and button add together, so holding both gives 2; this runs in every state, so
		// input while holding also builds charge.
		swordController.Attract(Input.GetAxis(Controls.SwordGravity) + (Input.GetButton(swordGravityButton) ? 1 : 0));
	}

	private void ReturnSword () {
		swordHeldByPlayer.enabled = true;
		swordController.ReturnSword();
		throwState = ThrowState.AbleToThrow;
	}

	/// <summary>
	/// Determines whether the sword is in player's hand.
	/// </summary>
	/// <returns><c>true</c> if the sword is in player's hand; otherwise, <c>false</c>.</returns>
	public bool SwordInHand () {
		if (throwState == ThrowState.AbleToThrow || throwState == ThrowState.Charging) {
			return true;
		}
		return false;
	}
}
