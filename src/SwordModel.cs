/*
 * Physics body of the thrown sword. While non-kinematic, hitting a ground, wall or NPC layer moves
 * it to the averaged contact point, turns it against the averaged normal and makes it kinematic.
 * Update then holds it at a fixed offset from the object it hit, and makes it physical again once
 * that object is gone. An NPC hit also broadcasts a DamageEvent and disables the collider until
 * the next throw re-enables it.
 */
using UnityEngine;

public class SwordModel : MonoBehaviour {

	public int damage = 1;
	public float knockback = 15;

	private int terrainLayerMask;
	private Transform myTransform;
	private Transform targetTransform;
	private Vector3 offset;
	private SwordSound swordSound;
	
	void Start() {
		myTransform = transform;
		// One bit per layer number, tested against the contact layer with a bitwise AND below.
		terrainLayerMask = (1 << Layers.Ground) | (1 << Layers.Wall) | (1 << Layers.NPC);
		swordSound = gameObject.transform.parent.GetComponentInChildren<SwordSound>();
	}

	void Update() {
		if (rigidbody.isKinematic) {
			// A destroyed Unity object tests false, so the else branch frees the sword when its
			// target disappears.
			if (targetTransform) {
				myTransform.position = targetTransform.position + offset;
			}
			else {
				rigidbody.isKinematic = false;
				collider.enabled = true;
			}
		}
	}

	void OnCollisionEnter(Collision collision) {
		if(!rigidbody.isKinematic) {
			int collisionLayer = collision.gameObject.layer;

			// On terrain
			if (((1 << collisionLayer) & terrainLayerMask) != 0) {
				// Calculate everything and stick to the surface
				int i = 0;
				// Contact points and normals are averaged.
				float averageX=0, averageY=0, averageZ=0;
				float averageNormalX=0, averageNormalY=0, averageNormalZ=0;
				foreach (ContactPoint cp in collision.contacts) {
					i++;
					averageX += cp.point.x;
					averageY += cp.point.y;
					averageZ += cp.point.z;

					averageNormalX += cp.normal.x;
					averageNormalY += cp.normal.y;
					averageNormalZ += cp.normal.z;
				}
				Debug.Log("Normal: " + averageNormalX + " " + averageNormalY + " " + averageNormalZ);
				averageX /= i;
				averageY /= i;
				averageZ /= i;
				averageNormalX /= i;
				averageNormalY /= i;
				averageNormalZ /= i;

				transform.position = new Vector3(averageX, averageY, averageZ);
				// Points forward into the surface along the negated average normal, then adds a
				// 90° turn about local X.
				transform.rotation = Quaternion.LookRotation(new Vector3(-averageNormalX, -averageNormalY, -averageNormalZ), transform.forward) *
					Quaternion.Euler(90, 0, 0);

				rigidbody.isKinematic = true;
				gameObject.layer = Layers.Environment;
				targetTransform = collision.transform;
				// The offset is in world space, so the sword follows the target's movement but not
				// its rotation.
				offset = myTransform.position-targetTransform.position;
				if (swordSound) {
					swordSound.PlayLand();
				}
			}

			// On NPC
			if (collisionLayer == Layers.NPC) {
				print("Sword throw hit: " + collision.gameObject);
				DamageEvent de = new DamageEvent(damage, true, knockback, collider, collision.gameObject.collider);
				EventManager.instance.BroadcastEvent(de);
				collider.enabled = false;
			}
		}
	}

}
