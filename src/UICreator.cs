/*
 * Holds the last awakened UICreator in a static instance and clones UI prefabs on request: the
 * Primitive methods clone the assigned fields, the others clone a given prefab. Instantiate on a
 * component copies its whole GameObject and returns the matching component, which the casts hand
 * back typed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICreator : MonoBehaviour {

    public static UICreator instance;
    public UnityEngine.UI.Text PrimitiveText;
    public UnityEngine.UI.Image PrimitiveImage;
    public UnityEngine.UI.Button PrimitiveButton;

    /// <summary>
    /// The instance is set in Awake, so it is the live UICreator in the scene.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    public Text InstantiatePrimitiveText()
    {
        return (Text)Instantiate(PrimitiveText);
    }

    public Image InstantiatePrimitiveImage()
    {
        return (Image)Instantiate(PrimitiveImage);
    }

    public Button InstantiatePrimitiveButton()
    {
        return (Button)Instantiate(PrimitiveButton);
    }

    public Text InstantiateText(Text prefab)
    {
        return (Text)Instantiate(prefab);
    }

    public Image InstantiateImage(Image prefab)
    {
        return (Image)Instantiate(prefab);
    }

    public Button InstantiateButton(Button prefab)
    {
        return (Button)Instantiate(prefab);
    }

}
