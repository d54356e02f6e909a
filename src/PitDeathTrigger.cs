/*
 * Trigger volume for a pit. A player in it goes to LevelManager.PlayerDeath, which schedules a
 * restart. An enemy in it has Die called. Anything else is only logged.
 */
using UnityEngine;

public class PitDeathTrigger : MonoBehaviour
{
    void Start()
    {
        if (collider == null)
        {
            print("PitDeathTrigger has no collider attached!");
        }
    }

    void OnTriggerEnter(Collider c)
    {
        print(c.name + " fell into the pit.");
        
        if (c.GetComponent<PlayerController>())
        {
            LevelManager.instance.PlayerDeath();
        }
        else
        {
            EnemyBase enemy = c.GetComponent<EnemyBase>();
            if (enemy)
            {
                enemy.Die();
            }
        }
    }
}
