using UnityEngine;

public class DamageEvent : AbstractEvent
{
    public int damage;
    public bool byPlayer;
    public float knockback;
    // The collider that hits, and the collider that is hit.
    public Collider attacker;
    public Collider target;

    public DamageEvent(int damage, bool byPlayer, float knockback, Collider attacker, Collider target)
    {
        this.damage = damage;
        this.byPlayer = byPlayer;
        this.knockback = knockback;
        this.attacker = attacker;
        this.target = target;
    }
}
