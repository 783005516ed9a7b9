// Stand-in for NGUI's UIWidget (plugin not available here): a drawn element's colour, size and depth; nothing is drawn.
using UnityEngine;

public partial class UIWidget : MonoBehaviour
{
    [SerializeField]
    private Color _color = Color.white;

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public float alpha
    {
        get { return _color.a; }
        set { _color.a = value; }
    }

    [field: SerializeField]
    public int width { get; set; }

    [field: SerializeField]
    public int height { get; set; }

    [field: SerializeField]
    public int depth { get; set; }
}
