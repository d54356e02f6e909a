/*
 * Links a navigation node to neighbouring nodes in four directions, each paired with a GameObject;
 * all are plain settable properties.
 */
using UnityEngine;

public class UINavigationNode {
    public UINavigationNode Up { get; set; }
    public UINavigationNode Down { get; set; }
    public UINavigationNode Left { get; set; }
    public UINavigationNode Right { get; set; }

    public GameObject UpElement { get; set; }
    public GameObject DownElement { get; set; }
    public GameObject LeftElement { get; set; }
    public GameObject RightElement { get; set; }
}
