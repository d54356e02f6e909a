/*
 * Gem pickup that, once the player touches it, shrinks on every physics step until all three scale
 * axes fall below zero, and then destroys itself.
 */
using UnityEngine;

public class GemCollectible : AbstractCollectible 
{
    public int amount;
    private bool isTouched;

    public GemCollectible()
    {
        Type = Collectible.Gem;
        Name = "Gem";
    }

    void FixedUpdate()
    {
        if (isTouched)
        {
            float factor = 0.05f;
            transform.localScale -= Vector3.one * factor;

            // Starting from scale 1 and shrinking 0.05 per step, the gem takes about 21 steps to
            // drop below zero and be removed.
            if (transform.localScale.x < 0 && transform.localScale.y < 0 && transform.localScale.z < 0)
            {
                Destroy(gameObject);
            }
        }

    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            isTouched = true;
        }
    }

}
