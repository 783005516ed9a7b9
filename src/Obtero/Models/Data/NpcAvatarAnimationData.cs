/*
 * Describes how an NPC avatar is drawn. figure starts as Normal, and costumeType starts as
 * Uniform, the enum's first member.
 */
namespace Obtero.Models.Data
{
	/// <summary>
	/// NPCアバターの見た目
	/// </summary>
	public class NpcAvatarAnimationData
	{
		public enum CostumeType
		{
			Uniform,
			SchoolUniform,
		}

		public int npcId;
		public CostumeType costumeType;
		public BaseAvatarAnimation.Figure figure = BaseAvatarAnimation.Figure.Normal;

		/// <summary>
		/// 背ロゴを表示可能か
		/// </summary>
		public bool hasBack;
	}
}
