/*
 * JSON reply carrying the user's tutorial phase under user_tutorial_phase.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
	[Serializable]
	public class TutorialCompleteFirstTimeGameResponse : AbstractEntity
	{
		[JsonProperty("user_tutorial_phase")]
		public UserTutorialPhaseLargeData userTutorialPhase;
	}
}
