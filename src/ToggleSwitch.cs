/*
 * Switch that flips between off (red) and on (green) each time the player enters its trigger. It
 * always starts off in Start, whatever the inspector value. ToggleSwitchGate reads isActive.
 */
using UnityEngine;

public class ToggleSwitch : MonoBehaviour
{
    public bool isActive;
    
    public void Start()
    {
        isActive = false;
        renderer.material.color = Color.red;
    }

    public void OnTriggerEnter(Collider collider)
    {
        if(collider.tag == "Player")
        {
            Toggle();
        }
    }

    private void Toggle()
    {
        if (!isActive) 
        {
            renderer.material.color = Color.green;
            isActive = true;
        }
        else
        {
            renderer.material.color = Color.red;
            isActive = false;
        }
    }
}
