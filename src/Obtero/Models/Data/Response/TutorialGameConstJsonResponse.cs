/*
 * JSON reply holding the tutorial's first-game constants under const_tutorial_info.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
	[Serializable]
	public class TutorialGameConstJsonResponse : AbstractEntity
	{
		[JsonProperty("const_tutorial_info")]
		public TutorialFirstGameInfoData constTutorialInfo;
	}
}
