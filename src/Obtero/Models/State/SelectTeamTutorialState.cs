/*
 * Serializable state that holds only the team selection tutorial's list of story entries.
 */
using System;
using System.Collections.Generic;
using Obtero.Models.Data;

namespace Obtero.Models.State
{
	/// <summary>
	/// チーム選択チュートリアルの状態
	/// </summary>
	[Serializable]
	public class SelectTeamTutorialState
	{
		public List<StoryData> storyInfo;
	}
}
