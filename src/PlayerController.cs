/*
 * Keeps stardust and gem totals in static fields, which outlive scene loads, and writes them to
 * PlayerPrefs.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    // Collected totals, shared across scenes.
    public static int stardust;
    public static int gem;

    public static void SaveStardustGems()
    {
        PlayerPrefs.SetInt("Stardust", stardust);
        PlayerPrefs.SetInt("Gems", gem);
    }
}
