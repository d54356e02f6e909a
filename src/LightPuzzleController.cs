/*
 * Runs a timed light-chasing puzzle through the EventManager. It announces which light is lit and
 * counts LightTriggerEvents whose id matches that light. After each hit, or when the timer runs
 * out, it picks a different light at random. At Goal hits it stops, broadcasts events that switch
 * the lights off, open gate 0 and report completion, and hides the progress slider a second later.
 */
using UnityEngine;

public class LightPuzzleController : MonoBehaviour, IEventReceiver {
	
	public int AmountOfLights;
	public int Goal;
	public float TimeToReachLight;
	public UnityEngine.UI.Slider slider;
	
	private int currentLightId;
	private int lightsTriggered;
	private float timeRemaining;
	private bool isFinished;
	
	
	// Use this for initialization
	public void Start ()
	{
	    EventManager.instance.Register(this);

		// The first light is always 4, announced a second later by StartPuzzle, but the timer
		// starts counting now.
		currentLightId = 4;
		lightsTriggered = 0;
		Invoke("StartPuzzle", 1);
		timeRemaining = TimeToReachLight;
		isFinished = false;
	}

    public void HandleEvent(AbstractEvent e)
    {
        LightTriggerEvent triggerEvent = e as LightTriggerEvent;

        // Events for other lights, and any events after the puzzle ends, are ignored.
        if (triggerEvent != null && triggerEvent.id == currentLightId && !isFinished)
        {
            lightsTriggered++;
            if (slider != null)
            {
                // The slider's value tracks lightsTriggered when it starts at zero.
                slider.value++;
            }

            if (lightsTriggered == Goal)
            {
                isFinished = true;
                EventManager.instance.BroadcastEvent(new LightChangedEvent(-1)); // sets the light id to invalid, turning all the lights off
                EventManager.instance.BroadcastEvent(new OpenGateEvent(0)); // Open Gate 0
                EventManager.instance.BroadcastEvent(new UIEvent("LightPuzzleComplete"));
                Invoke("DeactivateSlider", 1);
            }
            else
            {
                ChangeLight();
            }
        }
    }

	
	// Update is called once per frame
	public void Update ()
	{
		
		if (!isFinished)
		{
		    timeRemaining -= Time.deltaTime;
            if (timeRemaining <= 0)
            {
                ChangeLight();
            }
		}
	}
	
	void ChangeLight()
	{
		// Random.Range with ints excludes the upper bound: with 5 lights it returns 0 to 4.
		int nextId = Random.Range(0,AmountOfLights);
		// Draws again until the id differs from the current one, which needs at least two lights
		// to be possible.
		while (nextId == currentLightId)
		{
			nextId = Random.Range(0,AmountOfLights);
		}
		currentLightId = nextId;
		EventManager.instance.BroadcastEvent( new LightChangedEvent(currentLightId));
		timeRemaining = TimeToReachLight;
		
	}

    void StartPuzzle()
    {
        EventManager.instance.BroadcastEvent(new LightChangedEvent(currentLightId));
    }

    void DeactivateSlider()
    {
        if (slider != null)
        {
            slider.gameObject.SetActive(false);
        }
    }
}
