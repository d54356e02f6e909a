/*
 * Loads the titleScreen scene eight seconds after Start, through a name-based Invoke.
 */
using UnityEngine;
using UnityEngine.UI;

public class SplashScreen : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	    Invoke("GoToMainMenu", 8.0f);
	}

    public void GoToMainMenu()
    {
        Application.LoadLevel("titleScreen");
    }
}
