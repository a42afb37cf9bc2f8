// Stand-in for the NGUI interface library: the widgets' state that the game's scripts set and
// read, the button message, the colour tween, the wrap content and the NGUITools helpers. Nothing is
// drawn. Written from the game's calls; not NGUI's code.
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
    public int width = 100;

    /// <summary>Without an atlas the widget keeps its size.</summary>
    public void MakePixelPerfect() { }

    public void SetDimensions(int w, int h) { width = w; }
}

public class UISprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

    public Type type = Type.Simple;
    public string spriteName;
    public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class UICamera : MonoBehaviour { }

public class UIAnchor : MonoBehaviour
{
    public GameObject container;
}

public class UIDraggableCamera : MonoBehaviour { }

public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;
}

/// <summary>On a click, sends functionName to the target (or to its own object), with this object as the argument.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    /// <summary>A disabled button takes no click, as NGUI's does.</summary>
    public void OnClick()
    {
        UIButton button = GetComponent<UIButton>();
        if (string.IsNullOrEmpty(functionName) || (button && !button.isEnabled)) return;
        (target ? target : gameObject).SendMessage(functionName, gameObject);
    }
}

public class UIScrollView : MonoBehaviour { }

/// <summary>Lays its children out one itemSize apart and hands each to UpdateItem with its index.</summary>
public class UIWrapContent : MonoBehaviour
{
    public int itemSize = 100;

    public virtual void Start()
    {
        FindScrollView();
        int i = 0;
        foreach (Transform child in transform) UpdateItem(child, i++);
    }

    public virtual void UpdateItem(Transform item, int index) { item.localPosition = new Vector3(0f, -index * itemSize, 0f); }

    public virtual void FindScrollView() { }
}

public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public bool isPlaying { get; private set; }

    public void Reset() { isPlaying = true; }
}

/// <summary>Moves the widget's colour to the target colour over the duration.</summary>
public class TweenColor : MonoBehaviour
{
    public Color from, to;
    public float duration;
    float passed;

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor tc = go.GetComponent<TweenColor>() ?? (TweenColor)go.AddComponent(typeof(TweenColor));
        UIWidget w = go.GetComponent<UIWidget>();
        tc.from = w ? w.color : color;
        tc.to = color;
        tc.duration = duration;
        tc.passed = 0f;
        tc.enabled = true;
        if (duration <= 0f) tc.Apply(1f);
        return tc;
    }

    public void Update()
    {
        passed += Time.deltaTime;
        Apply(duration <= 0f ? 1f : passed / duration);
    }

    void Apply(float t)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w) w.color = Color.Lerp(from, to, t);
        if (t >= 1f) enabled = false;
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { if (go) go.SetActive(state); }

    public static T FindInParents<T>(Transform t) where T : Component
    {
        for (; t != null; t = t.parent)
        {
            T c = t.GetComponent<T>();
            if (c != null && (c as Object)) return c;
        }
        return null;
    }
}
