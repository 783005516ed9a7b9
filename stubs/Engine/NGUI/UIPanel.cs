// Stand-in for NGUI's UIPanel (plugin not available here): the panel its widgets are drawn in; keeps its alpha.
using UnityEngine;

public partial class UIPanel : MonoBehaviour
{
    [field: SerializeField]
    public float alpha { get; set; } = 1f;
}
