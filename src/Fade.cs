using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Waits Delay seconds, fades every Graphic on this object and its children to transparent over
/// FadeDuration seconds, then destroys the object.
/// </summary>
public class Fade : MonoBehaviour
{
    public float Delay;
    public float FadeDuration;

    private float elapsed;
    private Graphic[] graphics;
    private float[] startAlphas;

    void Start()
    {
        graphics = GetComponentsInChildren<Graphic>();
        startAlphas = new float[graphics.Length];
        for (int i = 0; i < graphics.Length; i++)
        {
            startAlphas[i] = graphics[i].color.a;
        }
    }

    // Delay and FadeDuration are read here, since callers set them after AddComponent.
    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < Delay)
        {
            return;
        }

        // How far the fade has gone, from 0 to 1; a FadeDuration of 0 ends it at once.
        float progress = FadeDuration > 0 ? Mathf.Min((elapsed - Delay) / FadeDuration, 1f) : 1f;
        for (int i = 0; i < graphics.Length; i++)
        {
            Color c = graphics[i].color;
            c.a = startAlphas[i] * (1 - progress);
            graphics[i].color = c;
        }

        if (progress >= 1)
        {
            Destroy(gameObject);
        }
    }
}
