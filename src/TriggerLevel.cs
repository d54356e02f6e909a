using UnityEngine;

/// <summary>
/// Clickable level marker: the particle system serves as the highlight and the SphereCollider
/// receives mouse events.
/// </summary>
public class TriggerLevel : MonoBehaviour {
    // Associated Level Scene
    private string level;

    //Index value of this level in the LevelSelect array
    public int Index { get; set; }
    //Particle System for the circle
    private ParticleSystem system;

    //Collider for raycast and mouse over effects
    private SphereCollider sphereCollider;

	// Use this for initialization
    void Awake() {
        system = GetComponent<ParticleSystem>();
        sphereCollider = GetComponent<SphereCollider>();
        // Emission starts off; LevelSelect turns on only the first level's highlight.
        system.enableEmission = false;
    }

    void Start() {
      
    }
    
    //When the mouse clicks on this gameobject, activate the LevelSelect's load method
    void OnMouseDown() {
        LevelSelect.instance.LoadLevel(Index);
    }
    //When the mouse enters, show the particle effects
    void OnMouseEnter() {
        system.enableEmission = true;
    }

    //When the mouse exits, hide the particle effects
    void OnMouseExit() {
        // Leaving with the mouse clears the highlight even on the node the keyboard or gamepad has
        // selected.
        system.enableEmission = false;
    }

    //Sets the circle to be black and disables its raycast and mouse collider.
    public void Disable() {
        renderer.material.color = Color.black;
        // With the collider off, the mouse events above no longer fire, so a disabled level cannot
        // be clicked.
        sphereCollider.enabled = false;
    }
}
