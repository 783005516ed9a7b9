// Stand-in for NGUI's UIRoot (plugin not available here): the UI's root; keeps its height limits.
using UnityEngine;

public partial class UIRoot : MonoBehaviour
{
    public int minimumHeight = 320;
    public int maximumHeight = 1536;
}
