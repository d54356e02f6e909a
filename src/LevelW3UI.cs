/*
 * Shows tutorial dialogs for level W3 in response to UI events. Start registers the component with
 * EventManager, which then passes events to HandleEvent, where the event's message picks one of
 * five dialog builders. Each builder clones the TextDisplay prefab through UIManager, places it at
 * the same spot, fills the title and body Text children, and attaches a Fade with its own timings.
 * No state is kept between events, so a repeated event creates another dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelW3UI : MonoBehaviour, IEventReceiver {

    //The event text display
    public Image TextDisplay;

	public void Start()
    {
        EventManager.instance.Register(this);
    }

    /// <summary>
    /// Events of any type other than UIEvent make the cast yield null and are ignored, and a
    /// message matching none of the five strings does nothing. The checks are separate ifs, but
    /// since the strings all differ only one can match.
    /// </summary>
    public void HandleEvent(AbstractEvent e)
    {
        UIEvent UIe = e as UIEvent;

        if (UIe != null)
        {
            if (UIe.message == "jump")
            {
                ShowJumpUI();
            }

            if (UIe.message == "fallingPlatforms")
            {
                ShowFallingPlatformsUI();
            }

            if (UIe.message == "pressureSwitch")
            {
                ShowPressureSwitchUI();
            }
            if (UIe.message == "gatePuzzle")
            {
                ShowGatePuzzleUI();
            }
            if (UIe.message == "teachSwordThrow")
            {
                TeachSwordThrowUI();
            }
        }
    }

    private void ShowJumpUI()
    {

        // The position is computed from the clone's parent scale, so InstantiateImagePrefab must
        // leave the clone under a parent; with no parent, reading localScale would throw.
        Image Dialog = UIManager.instance.InstantiateImagePrefab(TextDisplay);
        Dialog.rectTransform.position = UIManager.instance.TransformPosition(new Vector3(200, 300, 0), Dialog.rectTransform.parent.localScale);

        // Index 0 is the title and 1 the body, in the prefab's hierarchy order, so TextDisplay
        // needs at least two Text components or these assignments throw.
        Text[] SignText = Dialog.GetComponentsInChildren<Text>();
        SignText[0].text = "Level W3";
        SignText[1].text = "After throwing your sword, you can charge it with gravity by holding down the Right Trigger. After releasing the Right Trigger, you will be affected by a gravity pulse allowing you to push yourself in any direction!";

        Dialog.gameObject.AddComponent<Fade>();
        // GetComponent returns the Fade added on the line above; its FadeDuration and Delay are
        // the only timing values that differ from dialog to dialog.
        Fade fade = Dialog.gameObject.GetComponent<Fade>();
        fade.FadeDuration = 15.0f;
        fade.Delay = 5.0f;

    }

    private void ShowFallingPlatformsUI()
    {

        Image Dialog = UIManager.instance.InstantiateImagePrefab(TextDisplay);
        Dialog.rectTransform.position = UIManager.instance.TransformPosition(new Vector3(200, 300, 0), Dialog.rectTransform.parent.localScale);

        Text[] SignText = Dialog.GetComponentsInChildren<Text>();
        SignText[0].text = "Level W3";
        SignText[1].text = "The platforms ahead will fall after a short duration, be careful!";

        Dialog.gameObject.AddComponent<Fade>();
        Fade fade = Dialog.gameObject.GetComponent<Fade>();
        fade.FadeDuration = 5.0f;
        fade.Delay = 5.0f;

    }

    private void ShowPressureSwitchUI()
    {

        Image Dialog = UIManager.instance.InstantiateImagePrefab(TextDisplay);
        Dialog.rectTransform.position = UIManager.instance.TransformPosition(new Vector3(200, 300, 0), Dialog.rectTransform.parent.localScale);

        Text[] SignText = Dialog.GetComponentsInChildren<Text>();
        SignText[0].text = "Level W3";
        SignText[1].text = "Try stepping on the switches on your left and right before taking the teleporter!";

        Dialog.gameObject.AddComponent<Fade>();
        Fade fade = Dialog.gameObject.GetComponent<Fade>();
        fade.FadeDuration = 5.0f;
        fade.Delay = 5.0f;

    }

    private void ShowGatePuzzleUI()
    {

        Image Dialog = UIManager.instance.InstantiateImagePrefab(TextDisplay);
        Dialog.rectTransform.position = UIManager.instance.TransformPosition(new Vector3(200, 300, 0), Dialog.rectTransform.parent.localScale);

        Text[] SignText = Dialog.GetComponentsInChildren<Text>();
        SignText[0].text = "Level W3";
        SignText[1].text = "Hint: Try placing your sword on the left platform. Then step on the right platform and wait for the gates to fully extend. After the gates have extended begin charging your sword until it reaches its maximum repulsion force. Then, run off of your platform and use the sword to boost you forward through the gates before they close!";

        Dialog.gameObject.AddComponent<Fade>();
        Fade fade = Dialog.gameObject.GetComponent<Fade>();
        fade.FadeDuration = 10.0f;
        // This longest hint gets a Delay of 55, against 5 or 8 in the other dialogs, and a
        // FadeDuration of 10.
        fade.Delay = 55f;

    }

    /// <summary>
    /// Follows the same steps as the other builders; only the body text and the Fade Delay of 8
    /// differ.
    /// </summary>
    private void TeachSwordThrowUI()
    {

        Image Dialog = UIManager.instance.InstantiateImagePrefab(TextDisplay);
        Dialog.rectTransform.position = UIManager.instance.TransformPosition(new Vector3(200, 300, 0), Dialog.rectTransform.parent.localScale);

        Text[] SignText = Dialog.GetComponentsInChildren<Text>();
        SignText[0].text = "Level W3";
        SignText[1].text = "Try throwing your magical sword with X! You can also retract your sword with X";

        Dialog.gameObject.AddComponent<Fade>();
        Fade fade = Dialog.gameObject.GetComponent<Fade>();
        fade.FadeDuration = 5.0f;
        fade.Delay = 8f;

    }
}
