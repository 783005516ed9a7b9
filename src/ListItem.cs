using UnityEngine;

/// <summary>
/// A ListContainer row: it shows its ListItemParam.
/// </summary>
public abstract class ListItem : MonoBehaviour
{
	public abstract void SetParam(ListItemParam param);
}
