/*
 * Keeps open dialogs in a list, in the order opened. Each dialog holds two button slots with
 * matching sound and action arrays; the second slot is None for a single-button dialog. Selecting
 * a button removes the dialog and then runs that slot's action. Errors open an Ok dialog with no
 * action.
 */
using System;
using System.Collections.Generic;
using Beltelio;
using Obtero.Models.Data;
using UnityEngine;

/// <summary>
/// System messages (dialogs). Each open dialog waits for one of its buttons.
/// </summary>
public class SystemMessageManager : Singleton<SystemMessageManager>
{
	public enum DialogButtonType
	{
		None,
		Ok,
		Retry,
		Close,
	}

	/// <summary>
	/// 開いているダイアログ
	/// </summary>
	public class Dialog
	{
		public string title;
		public string message;
		public DialogButtonType[] buttons;
		public SeId[] seIds;
		public Action[] actions;

		/// <summary>
		/// Closes the dialog with that button and runs its action.
		/// </summary>
		public void Select(DialogButtonType buttonType)
		{
			// Uses the first slot with that type. None, a type not on the dialog, or a dialog no
			// longer in the list throws. In the first two cases, the dialog stays open.
			int index = Array.IndexOf(buttons, buttonType);
			if (buttonType == DialogButtonType.None || index < 0 || !SystemMessageManager.Instance.dialogs.Remove(this))
			{
				throw new InvalidOperationException("no " + buttonType + " button on dialog " + title);
			}
			if (actions[index] != null)
			{
				actions[index]();
			}
		}
	}

	public readonly List<Dialog> dialogs = new List<Dialog>();

	public void OpenDialog(string title, string message, DialogButtonType buttonType, Action action)
	{
		OpenDialog(title, message, buttonType, action, SeId.Button, DialogButtonType.None, null, SeId.Button);
	}

	public void OpenDialog(string title, string message, DialogButtonType buttonType1, Action action1, SeId seId1, DialogButtonType buttonType2, Action action2, SeId seId2)
	{
		Dialog dialog = new Dialog
		{
			title = title,
			message = message,
			buttons = new[] { buttonType1, buttonType2 },
			seIds = new[] { seId1, seId2 },
			actions = new[] { action1, action2 },
		};
		dialogs.Add(dialog);
		// The log lists the second button only when that slot is used.
		Debug.Log("Dialog: " + title + " / " + message + " [" + buttonType1 + (buttonType2 == DialogButtonType.None ? string.Empty : ", " + buttonType2) + "]");
	}

	/// <summary>
	/// エラーを表示する
	/// </summary>
	public void HandleError(Metadata metadata)
	{
		OpenDialog(Localization.instance.Get("error_title"), metadata.error.message, DialogButtonType.Ok, null);
	}
}
