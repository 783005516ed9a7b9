// Stand-in for NGUI's UISprite (plugin not available here): a widget showing a named sprite of an atlas.
using UnityEngine;

public partial class UISprite : UIWidget
{
    [field: SerializeField]
    public string spriteName { get; set; }

    [field: SerializeField]
    public UIAtlas atlas { get; set; }

    /// <summary>Sets the size to the sprite's size in the atlas (when the atlas has that sprite).</summary>
    public void MakePixelPerfect()
    {
        UISpriteData sprite = atlas != null ? atlas.GetSprite(spriteName) : null;
        if (sprite != null)
        {
            width = sprite.width;
            height = sprite.height;
        }
    }
}
