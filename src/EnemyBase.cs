/*
 * Registers with EventManager in Start and takes damage only from DamageEvents aimed at its own
 * collider, pushing its rigidbody away from the attacker. At zero health it broadcasts an
 * ActorDeathEvent with its type and destroys its object.
 */
using UnityEngine;

public class EnemyBase : MonoBehaviour, IEventReceiver
{
    public ActorType type;
    public int health = 3;

    void Start()
    {
        EventManager.instance.Register(this);
    }

    public void HandleEvent(AbstractEvent e)
    {
        DamageEvent damageEvent = e as DamageEvent;

        // Only a hit on this enemy's own collider counts.
        if (damageEvent != null && damageEvent.target == collider)
        {
            // With the default health 3, two hits of 2 leave 1 and then -1, and the second hit
            // calls Die.
            health -= damageEvent.damage;

            // Pushed straight away from the attacker.
            if (rigidbody != null)
            {
                Vector3 direction = (transform.position - damageEvent.attacker.transform.position).normalized;
                rigidbody.AddForce(direction * damageEvent.knockback, ForceMode.Impulse);
            }

            if (health <= 0)
            {
                Die();
            }
        }
    }

    public void Die()
    {
        EventManager.instance.BroadcastEvent(new ActorDeathEvent(type));
        Destroy(gameObject);
    }
}
