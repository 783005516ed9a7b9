/*
 * Holds the user's tutorial phase id, read from the tutorial_phase_id key.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class UserTutorialPhaseLargeData : AbstractEntity
	{
		[JsonProperty("tutorial_phase_id")]
		public int tutorialPhaseId;
	}
}
