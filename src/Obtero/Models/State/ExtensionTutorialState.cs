/*
 * Serializable state that holds only the extension tutorial's list of story entries.
 */
using System;
using System.Collections.Generic;
using Obtero.Models.Data;

namespace Obtero.Models.State
{
	/// <summary>
	/// 拡張チュートリアルの状態
	/// </summary>
	[Serializable]
	public class ExtensionTutorialState
	{
		public List<StoryData> storyInfo;
	}
}
