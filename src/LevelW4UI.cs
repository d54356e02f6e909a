/*
 * Drives level W4's UI from UI events. In Start it registers with EventManager and gives its
 * slider to UIManager. Later messages reveal the slider, reveal the skill node, or build a fading
 * gravity hint dialog the same way the other level scripts do.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelW4UI : MonoBehaviour, IEventReceiver {

    //The event text display
    public Image TextDisplay;
    public Slider slider;
    public GameObject SkillNode;

    public void Start()
    {
        EventManager.instance.Register(this);
        UIManager.instance.AddSlider(slider);

    }

    public void HandleEvent(AbstractEvent e)
    {
        UIEvent UIe = e as UIEvent;

        if (UIe != null)
        {
            if (UIe.message == "LightPuzzleStart")
            {
                // Activation is the only change made here; nothing in this class deactivates the
                // slider or the skill node again.
                slider.gameObject.SetActive(true);
            }

            if (UIe.message == "LightPuzzleComplete")
            {
                SkillNode.SetActive(true);
            }
            if (UIe.message == "gravityDialog")
            {
               ShowGravitySwitchDialog();
            }
        }
    }
    public void ShowGravitySwitchDialog()
    {
        Image Dialog = UIManager.instance.InstantiateImagePrefab(TextDisplay);
        Dialog.rectTransform.position = UIManager.instance.TransformPosition(new Vector3(200, 300, 0), Dialog.rectTransform.parent.localScale);

        Text[] SignText = Dialog.GetComponentsInChildren<Text>();
        SignText[0].text = "Level W4";
        SignText[1].text = "Try throwing your sword and pushing yourself into the gravity zone above!";
        

        Dialog.gameObject.AddComponent<Fade>();
        Fade fade = Dialog.gameObject.GetComponent<Fade>();
        fade.FadeDuration = 5.0f;
        fade.Delay = 8f;

    }
}
