/*
 * Controls the sword's anchor object. While the sword is held, the anchor follows the player's
 * position and the SwordModel body is hidden and kinematic. ThrowSword activates the model,
 * launches it with the given velocity and spin, and stops following. Attract, called every frame,
 * accumulates input into a charge and, once input drops, releases it as one GravitySphere impulse
 * with a particle burst sized by the charge. ReturnSword resets the model, the layers and the
 * charge.
 */
using UnityEngine;

public class SwordController : MonoBehaviour {
	private float maxStartSize;
	private Color particleStartColor = Color.white;
	private Color particleEndColor = Color.magenta;
	/// <summary>
	/// Grows by inputValue times gravity each frame. At input 1 it passes 800 after about 54
	/// frames, but the released amount is clamped to maxRepulsionForce.
	/// </summary>
	private float accumulatedRepulsionForce;
	public float maxRepulsionForce = 800;
	public float gravity = 15;
	
	private GravitySphere gravitySphere;
	private Transform player;
	private Transform swordModelTransform;
	private SwordModel swordModel;
	private GameObject swordGO;
	private Rigidbody swordModelRigidbody;
	private SurfaceGravity surfaceGravity;
	private SwordSound swordSound;
	
	private ParticleSystem repulsionEffect;
	private ParticleSystem attractionEffect;

	public float throwTorque = 250;
	private bool followPlayer = true;

	void Awake() {
		gravitySphere = GetComponent<GravitySphere>();
		repulsionEffect = transform.Find("RepulsionEffect").GetComponentInChildren<ParticleSystem>();
		attractionEffect = transform.Find("AttractionEffect").GetComponentInChildren<ParticleSystem>();
		attractionEffect.gameObject.SetActive(false);
		// The inspector start size is treated as the full-charge size, and bursts are scaled down
		// from it.
		maxStartSize = repulsionEffect.startSize;
		swordSound = gameObject.transform.parent.GetComponentInChildren<SwordSound>();
	}

	void Start () {
		// The transform of whichever PlayerSwordThrow FindObjectOfType returns is the one followed
		// and launched from.
		player = FindObjectOfType<PlayerSwordThrow>().transform;
		surfaceGravity = GetComponent<SurfaceGravity>();
		swordModel = transform.parent.GetComponentInChildren<SwordModel>();
		swordModelRigidbody = swordModel.rigidbody;
		swordModelTransform = swordModel.transform;
		// Ending Start with ReturnSword makes the sword begin held, hidden and following.
		ReturnSword();
	}
	
	void Update () {
		if (followPlayer) {
			transform.position = player.position;
		}
	}

	public void ThrowSword(Vector3 force) {
		EnableModel();

		surfaceGravity.enabled = true;
		surfaceGravity.SetNormal(player.up);
		swordModelTransform.position = player.position;
		swordModelTransform.rotation = player.rotation;
		transform.rotation = player.rotation;

		// Zeroing the velocity first makes the VelocityChange force set the launch speed instead
		// of adding to leftover motion.
		swordModelRigidbody.velocity = Vector3.zero;
		swordModelRigidbody.AddForce(force, ForceMode.VelocityChange);
		swordModelRigidbody.AddTorque(throwTorque * swordModelTransform.right);
		followPlayer = false;

		gameObject.layer = Layers.Environment;

		swordSound.PlayThrow();
	}

	private void EnableModel() {
		swordModel.gameObject.SetActive(true);
		swordModelRigidbody.isKinematic = false;
		swordModel.collider.enabled = true;
	}

	private void DisableModel() {
		swordModelRigidbody.isKinematic = true;
		swordModel.gameObject.SetActive(false);
		swordModel.gameObject.layer = Layers.Player;
	}

	public void ReturnSword() {
		DisableModel();

		accumulatedRepulsionForce = 0;
		// Restores the Player layer that ThrowSword replaced with Environment.
		gameObject.layer = Layers.Player;
		followPlayer = true;
		surfaceGravity.enabled = false;
		transform.position = player.position;
	}

	public void Attract(float inputValue) {
		// The release logic runs only once some charge exists; before that, input only
		// accumulates.
		if (accumulatedRepulsionForce > 0.1f) {
			float value = Mathf.Min(accumulatedRepulsionForce, maxRepulsionForce);
			
			Color particleColor = Color.Lerp(particleStartColor, particleEndColor, value / maxRepulsionForce);
			gravitySphere.GravityEnabled = true;
			// Input below 0.1 counts as release. For example, a charge of 400 with a max of 800
			// gives a colour halfway from white to magenta and half of maxStartSize.
			if (inputValue < 0.1f) {
				gravitySphere.GravityEnabled = false;
				gravitySphere.ApplyImpulseForce(value, false);
				accumulatedRepulsionForce = 0;
				repulsionEffect.startSize = value / maxRepulsionForce * maxStartSize;
				repulsionEffect.startColor = particleColor;
				repulsionEffect.Stop();
				repulsionEffect.Play();
				attractionEffect.startColor = particleStartColor;
				attractionEffect.Simulate(attractionEffect.startLifetime);
				attractionEffect.gameObject.SetActive(false);
				swordSound.PlayBurst();
			}
			else {
				attractionEffect.gameObject.SetActive(true);
				attractionEffect.startColor = particleColor;
			}
		}

		// This runs after the release check, so a release frame with zero input adds nothing.
		// MaxGravity is the negated delta for this frame, and is zero whenever input is zero.
		float accumulationDelta = inputValue * gravity;
		accumulatedRepulsionForce += accumulationDelta;
		gravitySphere.MaxGravity = -accumulationDelta;
	}
}
