using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// Tutorial phase master: each phase id and the part of the tutorial it belongs to.
	/// </summary>
	[Serializable]
	public class TutorialPhaseLargeData : AbstractEntity
	{
		/// <summary>
		/// 最初のチュートリアル, 最初の試合, 終わった
		/// </summary>
		public enum PhaseClass
		{
			FirstTutorial,
			FirstTimeGame,
			Finished,
		}

		[JsonProperty("id")]
		public int id;

		[JsonProperty("phase_class")]
		public PhaseClass phaseClass;
	}
}
