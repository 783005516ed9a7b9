/*
 * Holds the list of story entries for the first game, read from the stories key.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// 最初の試合のストーリー
	/// </summary>
	[Serializable]
	public class TutorialFirstGameStoryInfoData : AbstractEntity
	{
		[JsonProperty("stories")]
		public List<StoryData> stories;
	}
}
