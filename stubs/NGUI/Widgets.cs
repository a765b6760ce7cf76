// Stands in for NGUI's widgets: they keep the values the game and the views give them and draw nothing.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
    public Transform cachedTransform { get { return transform; } }
}

public class UIPanel : UIRect
{
    float mAlpha = 1f;
    public int depth;
    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int width = 100, height = 100, depth;
    public override float alpha { get { return color.a; } set { color = new Color(color.r, color.g, color.b, value); } }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }
    string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }
    public int fontSize = 16;
    public FontStyle fontStyle;
    public UIFont bitmapFont;
    public Effect effectStyle;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = Vector2.one;
    public bool applyGradient;
}

public class UISprite : UIWidget
{
    public string spriteName;
    /// <summary>
    /// This field and UITexture's keep any value, such as 1.5 or -0.2, unlike NGUI, which clamps
    /// fillAmount to the range 0 to 1.
    /// </summary>
    public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public float fillAmount = 1f;
}

public class UIFont : MonoBehaviour { }

public class UISpriteData
{
    public string name;
    public int x, y, width, height;
}
