using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows which tab is selected, and tells a tap on a tab to its handler.
/// </summary>
public class TabController : MonoBehaviour
{
	public delegate void OnSelectTab(int index);

	/// <summary>
	/// タブが押された
	/// </summary>
	public OnSelectTab onSelectTab;

	/// <summary>
	/// The selected tab (-1: none)
	/// </summary>
	public int currentIndex { get; private set; } = -1;

	private readonly List<Button> _tabs = new List<Button>();

	/// <summary>
	/// Shows the tab at index as selected (isImmediate: without the cursor's slide, not drawn here)
	/// </summary>
	public void ChangeTabView(int index, bool isImmediate)
	{
		currentIndex = index;
	}

	/// <summary>
	/// An added tab (by the order added)
	/// </summary>
	public Button GetTab(int index)
	{
		return _tabs[index];
	}

	/// <summary>
	/// Adds a tab: a tap selects it and tells its index.
	/// </summary>
	public void Add(Button tab)
	{
		int index = _tabs.Count;
		_tabs.Add(tab);
		tab.onClick = () =>
		{
			ChangeTabView(index, false);
			OnClickTab(index);
		};
	}

	/// <summary>
	/// A tap on a tab (NGUI's click on the tab)
	/// </summary>
	public void OnClickTab(int index)
	{
		if (onSelectTab != null)
		{
			onSelectTab(index);
		}
	}
}
