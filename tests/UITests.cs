/*
 * Tests that the level UI scripts show a titled hint panel when a UI event arrives (or at load),
 * and that it is gone once its time runs out. They also check that Fade scales every alpha in
 * proportion, and that UIManager and UICreator clone prefabs under the canvas. UIScene builds the
 * shared scene, and each test advances time with Engine.Run before inspecting the Text components
 * under the canvas.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HintPanelTests : GameTest
{
    // A level's UI: EventManager, a Canvas with its UIManager, and the hint panel prefab (an Image
    // with a title and a body Text).
    internal static Image UIScene(out Canvas canvas)
    {
        new GameObject("EventManager").AddComponent<EventManager>();
        GameObject c = new GameObject("Canvas");
        canvas = c.AddComponent<Canvas>();
        c.AddComponent<UIManager>().canvas = canvas;
        GameObject panel = Engine.Prefab("TextDisplay");
        // Two Text children, in order, so that the test can read texts[0] as the title and
        // texts[1] as the body.
        for (int i = 0; i < 2; i++)
        {
            GameObject text = new GameObject("Text");
            text.transform.SetParent(panel.transform, false);
            text.AddComponent<Text>();
        }
        return panel.AddComponent<Image>();
    }

    [Fact]
    public void EachLevelUIShowsItsPanelWhichIsGoneAfterDelayPlusFadeDuration()
    {
        Image display = UIScene(out Canvas canvas);
        Slider slider = new GameObject("Slider").AddComponent<Slider>();
        // life is each panel's expected time on screen, which is its delay plus its fade duration.
        var cases = new (Type ui, string message, string title, string body, float life)[]
        {
            (typeof(IntroRUI), "first", "Introduction", "headache", 14),
            (typeof(Level3UI), "endplat", "Level 3", "yellow piece", 10),
            (typeof(LevelK1UI), "deesh", "Level K1", "spring pad", 15),
            (typeof(LevelW1UI), "LightPuzzleStart", "Wolfe-1", "found a Light Puzzle", 25),
            (typeof(LevelW2UI), null, "Level W2", "castle ahead", 15), // its welcome text at load
            (typeof(LevelW3UI), "gatePuzzle", "Level W3", "left platform", 65),
            (typeof(LevelW4UI), "gravityDialog", "Level W4", "gravity zone", 13),
        };
        foreach (var c in cases)
        {
            GameObject go = new GameObject(c.ui.Name);
            Component ui = go.AddComponent(c.ui);
            c.ui.GetField("TextDisplay").SetValue(ui, display);
            // Not every level UI declares a slider field; GetField then returns null and the ?.
            // skips the assignment.
            c.ui.GetField("slider")?.SetValue(ui, slider);
            // Lets the newly added component run its first frame before the event is broadcast.
            Engine.Run(0.04f);
            if (c.message != null)
            {
                EventManager.instance.BroadcastEvent(new UIEvent(c.message));
            }
            Text[] texts = canvas.GetComponentsInChildren<Text>();
            Assert.Equal(c.title, texts[0].text);
            Assert.Contains(c.body, texts[1].text);
            // With life 14, time is now 13.96 and both texts must still exist; after 0.06 more
            // (14.02) they must be gone, so the panel's end falls inside that window.
            Engine.Run(c.life - 0.04f);
            Assert.Equal(2, canvas.GetComponentsInChildren<Text>().Length);
            Engine.Run(0.06f);
            Assert.Empty(canvas.GetComponentsInChildren<Text>());
            // Removes this level's UI so that the next case starts without it.
            UnityEngine.Object.Destroy(go);
        }
    }

    [Fact]
    public void FadeHalvesEveryAlphaHalfwayThroughTheFade()
    {
        GameObject panel = new GameObject("Panel");
        Image image = panel.AddComponent<Image>();
        GameObject child = new GameObject("Text");
        child.transform.SetParent(panel.transform, false);
        Text text = child.AddComponent<Text>();
        text.color = new Color(1, 1, 1, 0.8f);
        Fade fade = panel.AddComponent<Fade>();
        fade.Delay = 1;
        fade.FadeDuration = 2;
        // Delay 1 and FadeDuration 2 put t=2 halfway through the fade, so the image alpha goes
        // from 1 to 0.5 and the text alpha from 0.8 to 0.4.
        Engine.Run(2);
        Assert.Equal(0.5f, image.color.a, 3);
        Assert.Equal(0.4f, text.color.a, 3);
    }
}

public class UIHelperTests : GameTest
{
    [Fact]
    public void UIManagerAndUICreatorCopyPrefabsOntoTheCanvasAndScalePositions()
    {
        GameObject c = new GameObject("Canvas");
        UIManager ui = c.AddComponent<UIManager>();
        ui.canvas = c.AddComponent<Canvas>();
        // A UIManager or UICreator on a prefab is not the live one.
        Engine.Prefab("ManagerPrefab").AddComponent<UIManager>();
        Text textPrefab = Engine.Prefab("Label").AddComponent<Text>();
        textPrefab.text = "Hello";

        Text text = UIManager.instance.InstantiateTextPrefab(textPrefab);
        Image image = ui.InstantiateImagePrefab(Engine.Prefab("Picture").AddComponent<Image>(), new Rect(10, 20, 300, 40));
        Button button = ui.InstantiateButton(Engine.Prefab("Button").AddComponent<Button>());
        Image loose = new GameObject("Loose").AddComponent<Image>();
        ui.AddImage(loose);
        Assert.Equal("Hello", text.text);
        Assert.NotSame(textPrefab, text);
        Assert.Equal(new Vector2(10, 20), image.rectTransform.anchoredPosition);
        Assert.Equal(new Vector2(300, 40), image.rectTransform.sizeDelta);
        Assert.All(new Component[] { text, image, button, loose }, x => Assert.Same(c.transform, x.transform.parent));

        new GameObject("Creator").AddComponent<UICreator>().PrimitiveText = textPrefab;
        Engine.Prefab("CreatorPrefab").AddComponent<UICreator>();
        Text copy = UICreator.instance.InstantiatePrimitiveText();
        // Unity names an instantiated copy after its source with "(Clone)" appended, which shows
        // the text was cloned from PrimitiveText.
        Assert.Equal("Label(Clone)", copy.name);
        Assert.Equal("Hello", copy.text);
        // Positions scale component by component: (2*0.5, 3*2, 4*1) = (1, 6, 4).
        Assert.Equal(new Vector3(1, 6, 4), ui.TransformPosition(new Vector3(2, 3, 4), new Vector3(0.5f, 2, 1)));
    }
}
