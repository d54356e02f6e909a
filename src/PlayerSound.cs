/*
 * PlaySwing plays swingClip once through the object's AudioSource.
 */
using UnityEngine;

public class PlayerSound : MonoBehaviour
{
    public AudioClip swingClip;

    public void PlaySwing()
    {
        audio.PlayOneShot(swingClip);
    }
}
