// Stand-in for NGUI's UITexture (plugin not available here): a widget showing a texture (or part of it, by uvRect).
using UnityEngine;

public partial class UITexture : UIWidget
{
    [field: SerializeField]
    public Texture mainTexture { get; set; }

    [field: SerializeField]
    public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
}
