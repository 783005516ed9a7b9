using System.Collections.Generic;

namespace Obtero.Models.Data
{
	/// <summary>
	/// A player avatar's look: the ids of its parts and equipment, its figure, gender and costume.
	/// </summary>
	public class PlayerAvatarAnimationData
	{
		public enum CostumeType
		{
			Uniform,
			SchoolUniform,
		}

		/// <summary>
		/// 基本の装備アイテムID (帽子なし 70000, めがねなし 80000, エンブレムなし 110000)
		/// </summary>
		public static readonly Dictionary<ItemBase.ItemType, int> DICT_BASE_AVATAR_ITEM_ID = new Dictionary<ItemBase.ItemType, int>
		{
			{ ItemBase.ItemType.Cap, 70000 },
			{ ItemBase.ItemType.Face, 80000 },
			{ ItemBase.ItemType.Belt, 100000 },
			{ ItemBase.ItemType.Emblem, 110000 },
		};

		public int avatarId;
		public int complexionId;
		public int innerId;
		public int uniformId;
		public int capId = DICT_BASE_AVATAR_ITEM_ID[ItemBase.ItemType.Cap];
		public int glassesId = DICT_BASE_AVATAR_ITEM_ID[ItemBase.ItemType.Face];
		public int beltId = DICT_BASE_AVATAR_ITEM_ID[ItemBase.ItemType.Belt];
		public int emblemId = DICT_BASE_AVATAR_ITEM_ID[ItemBase.ItemType.Emblem];
		public int batImageNumber;
		public int gloveImageNumber;
		public int spikeImageNumber;
		public int gender;
		public BaseAvatarAnimation.Figure figure = BaseAvatarAnimation.Figure.Normal;
		public CostumeType costumeType;
	}
}
