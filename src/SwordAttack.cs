/*
 * Starts a swing on attack input only when the last swing has ended and the sword is in hand,
 * enabling the hitbox and triggering animation and sound. hitboxLifetime also serves as a
 * countdown that runs while a swing is active and re-arms swinging at zero.
 */
using UnityEngine;

public class SwordAttack : MonoBehaviour {

	public GameObject swordCollider;
	public float hitboxLifetime = 0.25f;
	private float startLifetime;
	private bool canSwing;
	private PlayerSound playerSound;
	private Animator playerAnimator;
	private PlayerSwordThrow swordThrowScript;
	
	void Awake () {
		// The sound component is looked up under the parent and may be absent, which is why it is
		// checked before playing.
		playerSound = gameObject.transform.parent.GetComponentInChildren<PlayerSound>();
		playerAnimator = GetComponentInChildren<Animator>();
		swordThrowScript = GetComponent<PlayerSwordThrow>();
	}

	void Start () {
		swordCollider.SetActive(false);
		canSwing = true;
		startLifetime = hitboxLifetime;
	}
	
	void Update () {
		if (Input.GetButtonDown(Controls.SwordAttack) || Input.GetMouseButtonDown(0)) {
			if (canSwing && swordThrowScript.SwordInHand()) {
				playerAnimator.SetTrigger("Swing");
				swordCollider.SetActive(true);
				canSwing = false;
				if (playerSound) 
					playerSound.PlaySwing();
			}
		}

		// The hitbox lives for hitboxLifetime seconds; the timer is then reset to the inspector value.
		if (hitboxLifetime <= 0) {
			hitboxLifetime = startLifetime;
			swordCollider.SetActive(false);
			canSwing = true;
		}
		if (!canSwing)
			hitboxLifetime -= Time.deltaTime;
	}
}
