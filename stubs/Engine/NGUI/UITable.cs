// Stand-in for NGUI's UITable (plugin not available here): Reposition lays its active children out in one column, top
// down, each below the one before by the height of its tallest widget (its bounds, as NGUI measures them).
using UnityEngine;

public partial class UITable : MonoBehaviour
{
    public void Reposition()
    {
        float y = 0f;
        foreach (Transform child in transform.children)
        {
            if (child.gameObject.activeSelf)
            {
                child.localPosition = new Vector3(0f, y, 0f);
                y -= Height(child);
            }
        }
    }

    private static int Height(Transform t)
    {
        int height = 0;
        foreach (UIWidget widget in t.GetComponents<UIWidget>())
        {
            height = System.Math.Max(height, widget.height);
        }
        foreach (Transform child in t.children)
        {
            height = System.Math.Max(height, Height(child));
        }
        return height;
    }
}
