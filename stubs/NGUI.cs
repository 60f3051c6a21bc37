// Stand-in for NGUI, the UI package of the screens: the touch events of an object, and a label.
using System;
using UnityEngine;

/// <summary>
/// The click and press events of the object it is on; the player of the game raises them.
/// </summary>
public class UIEventListener : MonoBehaviour
{
    public Action<GameObject> onClick;
    public Action<GameObject, bool> onPress;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }
}

/// <summary>
/// A text on the screen.
/// </summary>
public class UILabel : MonoBehaviour
{
    public string text = "";
}
