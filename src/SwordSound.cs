/*
 * Plays the throw, burst or land clip once through the object's AudioSource, without stopping a
 * sound already playing.
 */
using UnityEngine;

public class SwordSound : MonoBehaviour
{
    public AudioClip throwClip;
    public AudioClip burstClip;
    public AudioClip landClip;

    public void PlayThrow()
    {
        audio.PlayOneShot(throwClip);
    }

    public void PlayBurst()
    {
        audio.PlayOneShot(burstClip);
    }

    public void PlayLand()
    {
        audio.PlayOneShot(landClip);
    }
}
