/*
 * On trigger contact with an NPC-layer collider, broadcasts a knockback DamageEvent whose source
 * is the collider two parents up.
 */
using UnityEngine;

public class SwordCollider : MonoBehaviour {

	public int damage;
	public int knockback;
	private int npcLayer;

	void Start() {
		npcLayer = Layers.NPC;
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.layer == npcLayer) {
			DamageEvent de = new DamageEvent(damage, true, knockback, transform.parent.parent.collider, other);
			EventManager.instance.BroadcastEvent(de);
		}
	}
}
