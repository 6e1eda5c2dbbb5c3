// NGUI replacement: the widgets the scripts touch (labels, sprites, atlas, slider, panel, scroll
// view, event trigger, storage slot, cursor), holding the values they set. Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIWidget
{
    public string spriteName = "";
    public UIAtlas atlas;
    public float fillAmount = 1;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIPanel : MonoBehaviour
{
    public Vector4 baseClipRegion;
    public Vector2 clipOffset;
}

public class UIScrollView : MonoBehaviour { }

public class UIEventTrigger : MonoBehaviour { }

public class UIStorageSlot : MonoBehaviour
{
    public int slot;
}

public class UICursor : MonoBehaviour
{
    public UISprite mSprite;
}
