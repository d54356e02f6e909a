using UnityEngine;
using UnityEngine.UI;
 
public class UIManager : MonoBehaviour
{
    public static UIManager instance;
 
    public Canvas canvas;
 
    /// <summary>
    /// Assigned in Awake, so instance holds the live UIManager in the scene. Every method below
    /// also needs canvas assigned first.
    /// </summary>
    void Awake() { instance = this; }
   
 
    /// <summary>
    /// Instantiates a Text prefab located at the Canvas root
    /// </summary>
    /// <param name="prefab">The Text prefab to instantiate</param>
    /// <returns>Returns the instantiated prefab</returns>
    public Text InstantiateTextPrefab(Text prefab)
    {
        // A null prefab fails here, and a missing canvas fails on the next line.
        Text instantiatedText = Instantiate(prefab) as Text;
 
        // Passing false keeps the prefab's local position, rotation and scale relative to the
        // canvas. Passing true would keep its world placement instead and shift the element.
        instantiatedText.transform.SetParent(canvas.transform, false);
 
        return instantiatedText;
    }
 
    /// <summary>
    /// Instantiates a Text prefab located at the Canvas root, and sets its dimensions
    /// </summary>
    /// <param name="prefab">The Text prefab to instantiate</param>
    /// <param name="dimensions">Rect struct containing the position and dimensions of the object</param>
    /// <returns>Returns the instantiated prefab</returns>
    public Text InstantiateTextPrefab(Text prefab, Rect dimensions)
    {
        Text instantiatedText = Instantiate(prefab) as Text;
 
        instantiatedText.transform.SetParent(canvas.transform, false);
        // Set only after parenting, so the position is measured from the anchors inside the
        // canvas.
        instantiatedText.rectTransform.anchoredPosition = new Vector2(dimensions.x, dimensions.y);
        // sizeDelta equals the width and height only when the prefab's anchors meet at one point.
        // With stretched anchors it is added to the anchored area.
        instantiatedText.rectTransform.sizeDelta = new Vector2(dimensions.width, dimensions.height);
 
        return instantiatedText;
    }
 
    /// <summary>
    /// Instantiates an Image prefab located at the Canvas root
    /// </summary>
    /// <param name="prefab">The Image prefab to instantiate</param>
    /// <returns>Returns the instantiated prefab</returns>
    public Image InstantiateImagePrefab(Image prefab)
    {
        Image instantiatedImage = Instantiate(prefab) as Image;
 
        instantiatedImage.transform.SetParent(canvas.transform, false);
 
        return instantiatedImage;
    }
 
    /// <summary>
    /// Instantiates an Image prefab located at the Canvas root, and sets its dimensions
    /// </summary>
    /// <param name="prefab">The Image prefab to instantiate</param>
    /// <param name="dimensions">Rect struct containing the position and dimensions of the object</param>
    /// <returns>Returns the instantiated prefab</returns>
    public Image InstantiateImagePrefab(Image prefab, Rect dimensions)
    {
        Image instantiatedImage = Instantiate(prefab) as Image;

        instantiatedImage.transform.SetParent(canvas.transform, false);
        instantiatedImage.rectTransform.anchoredPosition = new Vector2(dimensions.x, dimensions.y);
        instantiatedImage.rectTransform.sizeDelta = new Vector2(dimensions.width, dimensions.height);
 
        return instantiatedImage;
    }
 
    /// <summary>
    /// Instantiates a Button prefab located at the Canvas root
    /// </summary>
    /// <param name="prefab">The Button prefab to instantiate</param>
    /// <returns>Returns the instantiated prefab</returns>
    public Button InstantiateButton(Button prefab)
    {
        Button instantiatedButton = Instantiate(prefab) as Button;
 
        instantiatedButton.transform.SetParent(canvas.transform, false);
 
        return instantiatedButton;
    }
 
    /// <summary>
    /// Sets the parent of an input Text object to the Canvas root
    /// </summary>
    /// <param name="text">The Text object to parent</param>
    public void AddText(Text text)
    {
        // The object is moved out of its current parent; false keeps its local layout values.
        text.transform.SetParent(canvas.transform, false);
    }

    public void AddImage(Image image)
    {
        image.transform.SetParent(canvas.transform, false);
    }

    public void AddButton(Button button)
    {
        button.transform.SetParent(canvas.transform, false);
    }

    public void AddSlider(Slider slider)
    {
        slider.transform.SetParent(canvas.transform, false);
    }
 
    /// <summary>
    /// Transform an input position proportionately by a given scale
    /// </summary>
    /// <param name="position">The original position</param>
    /// <param name="scale">The scale by which the position will be transformed</param>
    public Vector3 TransformPosition(Vector3 position, Vector3 scale)
    {
        // Multiplies each axis separately, e.g. (2, 3, 4) with scale (0.5, 2, 1) gives (1, 6, 4).
        // A zero in scale collapses that axis to 0.
        return new Vector3(position.x * scale.x, position.y * scale.y, position.z * scale.z);
    }
}
