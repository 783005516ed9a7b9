using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// One item a ListItemParam, laid out by its table, and slid in on request.
/// </summary>
public class ListContainer : MonoBehaviour
{
	[SerializeField]
	private UITable _table;

	private readonly List<ListItem> _items = new List<ListItem>();

	public UITable table
	{
		get { return _table; }
	}

	public List<ListItem> items
	{
		get { return _items; }
	}

	/// <summary>
	/// One T a param, added after the items held (isClear: in their place).
	/// </summary>
	public void Set<T>(List<ListItemParam> paramList, bool isClear) where T : ListItem
	{
		if (isClear)
		{
			foreach (ListItem item in _items)
			{
				item.transform.parent = null;
				Destroy(item.gameObject);
			}
			_items.Clear();
		}
		foreach (ListItemParam param in paramList)
		{
			T item = PrefabBuilder.Build<T>(_table.gameObject);
			item.SetParam(param);
			_items.Add(item);
		}
		_table.Reposition();
	}

	/// <summary>
	/// Every item slides in; a coroutine can wait for the last.
	/// </summary>
	public Coroutine StartSlide(SlideObject.SlideDirection direction)
	{
		return StartCoroutine(CoSlide(direction));
	}

	private IEnumerator CoSlide(SlideObject.SlideDirection direction)
	{
		List<Tweener> tweeners = _items.ConvertAll(item => item.gameObject.AddComponent<SlideObject>().SlideIn(direction));
		while (tweeners.Exists(tweener => !tweener.isComplete))
		{
			yield return null;
		}
	}
}
