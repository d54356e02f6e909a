/*
 * Every two seconds, opens all gates when every switch is on and closes them otherwise, so the
 * gates can lag up to two seconds behind the switches. With no switches at all, the gates are set
 * open.
 */
using UnityEngine;
using System.Collections;

public class ToggleSwitchGate : MonoBehaviour {

    public ToggleSwitch[] switches;
    public Gate[] gates;

	// Use this for initialization
	void Start () {
        StartCoroutine(CheckSwitches());
        
	}

    IEnumerator CheckSwitches()
    {
        while (true)
        {

            bool open = true;
            for (int i = 0; i < switches.Length; i++)
            {
                if (switches[i].isActive == false)
                {
                    open = false;
                    break; // early out
                }
            }

            for (int i = 0; i < gates.Length; i++)
            {
                // Gates are assigned on every pass, even when nothing has changed.
                gates[i].IsOpen = open;
            }

            yield return new WaitForSeconds(2f);
        }
    }
}
