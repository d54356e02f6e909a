using UnityEngine;

public class SwordAttack : MonoBehaviour {

	public GameObject swordCollider;
	public float hitboxLifetime = 0.25f;
	private bool canSwing;
	private PlayerSound playerSound;
	private Animator playerAnimator;
	private PlayerSwordThrow swordThrowScript;
	
	void Awake () {
		playerSound = gameObject.transform.parent.GetComponentInChildren<PlayerSound>();
		playerAnimator = GetComponentInChildren<Animator>();
		swordThrowScript = GetComponent<PlayerSwordThrow>();
	}

	void Start () {
		swordCollider.SetActive(false);
		canSwing = true;
	}
	
	/// <summary>
	/// A swing needs the sword in hand and no swing already running.
	/// </summary>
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

		// The hitbox lives for hitboxLifetime seconds; the timer is reset to the fixed 0.25 rather
		// than to the inspector value.
		if (hitboxLifetime <= 0) {
			hitboxLifetime = 0.25f;
			swordCollider.SetActive(false);
			canSwing = true;
		}
		if (!canSwing)
			hitboxLifetime -= Time.deltaTime;
	}
}
