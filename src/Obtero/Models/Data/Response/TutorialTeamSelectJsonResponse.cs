/*
 * JSON reply for the tutorial's team selection, carrying only the story entries.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
	[Serializable]
	public class TutorialTeamSelectJsonResponse : AbstractEntity
	{
		[JsonProperty("story_info")]
		public List<StoryData> storyInfo;
	}
}
