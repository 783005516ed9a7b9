// Stand-in for NGUI's UILabel (plugin not available here): a widget showing text.
using UnityEngine;

public partial class UILabel : UIWidget
{
    [SerializeField]
    private string _text = "";

    public string text
    {
        get { return _text; }
        set { _text = value ?? ""; }
    }
}
