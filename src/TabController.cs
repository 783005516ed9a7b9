using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// タブ: shows which tab is selected, and tells a tap on a tab to its handler.
/// </summary>
public class TabController : MonoBehaviour
{
	public delegate void OnSelectTab(int index);

	/// <summary>
	/// タブが押された
	/// </summary>
	public OnSelectTab onSelectTab;

	/// <summary>
	/// 選択表示中のタブ (-1: none)
	/// </summary>
	public int currentIndex { get; private set; } = -1;

	private readonly List<Button> _tabs = new List<Button>();

	/// <summary>
	/// index のタブを選択表示にする (isImmediate: without the cursor's slide, which is not drawn here)
	/// </summary>
	public void ChangeTabView(int index, bool isImmediate)
	{
		currentIndex = index;
	}

	/// <summary>
	/// 足したタブ (by the order added)
	/// </summary>
	public Button GetTab(int index)
	{
		return _tabs[index];
	}

	/// <summary>
	/// タブを足す: a tap selects it and tells its index.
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
	/// タブのタップ (NGUI's click on the tab)
	/// </summary>
	public void OnClickTab(int index)
	{
		if (onSelectTab != null)
		{
			onSelectTab(index);
		}
	}
}
