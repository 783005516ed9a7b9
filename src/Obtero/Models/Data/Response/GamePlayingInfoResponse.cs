/*
 * JSON reply wrapping a single GameData under the game key.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
	/// <summary>
	/// プレイ中の試合
	/// </summary>
	[Serializable]
	public class GamePlayingInfoResponse : AbstractEntity
	{
		[JsonProperty("game")]
		public GameData game;
	}
}
