using UnityEngine;

/// <summary>
/// ListContainer の一行: it shows its ListItemParam.
/// </summary>
public abstract class ListItem : MonoBehaviour
{
	public abstract void SetParam(ListItemParam param);
}
