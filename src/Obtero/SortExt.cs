/*
 * Maps a SortType to a comparison delegate for each item family: generic sortable items, shop
 * items, growth items and cure items. It also supplies SortOrder helpers for the sprite part name,
 * the reverse order and each type's default order. Most comparers pull one key from each item and
 * hand both keys with the order to SortUtil's Compare functions, so the direction is applied
 * there. Unmapped types get a comparer that returns 0 for the first two families and the name
 * comparer for the last two.
 */
namespace Obtero
{
	/// <summary>
	/// SortTypeの拡張メソッド
	/// </summary>
	public static class SortExt
	{
		/// <summary>
		/// Signature of every comparer GetSortDelegate returns; the caller supplies the order, so
		/// one delegate serves both directions.
		/// </summary>
		public delegate int SortDelegate(SortItemDataEntity a, SortItemDataEntity b, Const.SortOrder order);
	
		// パーツ名取得
		public static string GetSortOrderSpritePartName(this Const.SortOrder self)
		{
			switch (self)
			{
	        	case Const.SortOrder.Ascending: return "up";
	        	case Const.SortOrder.Descending: return "down"; 					
	    	}
			// Any SortOrder value other than the two listed yields null, and a caller building a
			// sprite name must handle that.
			return null;
		}
	
		// 逆のソートオーダーを取得
		public static Const.SortOrder GetReverseOrder(this Const.SortOrder self)
		{
			switch (self)
			{
				case Const.SortOrder.Ascending: return Const.SortOrder.Descending;
				case Const.SortOrder.Descending: return Const.SortOrder.Ascending;
			}
			// Values other than Ascending and Descending map to Descending, the same fallback
			// GetDefault uses.
			return Const.SortOrder.Descending;
		}
	
		// ソートタイプからデフォルトのソート順を取得するメソッド
		public static Const.SortOrder GetDefault(this Const.SortType self)
		{
			switch (self)
			{
				case Const.SortType.Name: return Const.SortOrder.Ascending;
			}
			// Only Name defaults to ascending; every other type starts descending, including types
			// with no comparer here.
			return Const.SortOrder.Descending;
		}
		
		// ソートタイプからソートメソッドを取得するメソッド
		public static SortDelegate GetSortDelegate(this Const.SortType self)
		{
			// Method-group conversion picks the overload that matches SortDelegate. So SortPrice,
			// SortName and SortAmount here bind to the SortItemDataEntity versions, even though
			// same-named overloads exist for other item types.
			switch (self)
			{
				case Const.SortType.Price: return SortPrice;
		        case Const.SortType.Name: return SortName;
		        case Const.SortType.Power: return SortPower;
				case Const.SortType.Meet: return SortMeet;
				case Const.SortType.Run: return SortRun;
				case Const.SortType.Fielding: return SortFielding;
				case Const.SortType.Velocity: return SortVelocity;
				case Const.SortType.Control: return SortControl;
				case Const.SortType.BreakingBall: return SortBreakingBall;
		        case Const.SortType.Amount: return SortAmount;
	            case Const.SortType.Grade: return SortGrade;
	            case Const.SortType.GetDate: return SortDate;
				case Const.SortType.ExperiencePoint: return SortExperiencePoint;
				case Const.SortType.SkillNormal: return SortSkillNormal;
				case Const.SortType.SkillActive: return SortSkillActive;
	    	}
			// Types with no case here, such as Kind or Vitality, get a comparer that treats every
			// pair as equal. The resulting order then depends on the sort algorithm the caller
			// uses.
			return SortDummy;
		}
		
		/// <summary>
		/// Compares unique ids always ascending and ignores any order setting; its two-argument
		/// form matches Comparison&lt;SortItemDataEntity&gt;, so it can be passed to List.Sort
		/// directly.
		/// </summary>
		public static int SortUniqueId(SortItemDataEntity a, SortItemDataEntity b)
		{
			return SortUtil.CompareLong(a.GetSortUniqueId(), b.GetSortUniqueId(), Const.SortOrder.Ascending);
		}
		
		// 価格順にソート	
		private static int SortPrice(SortItemDataEntity a, SortItemDataEntity b, Const.SortOrder order)
		{
			return SortUtil.CompareInt(a.GetSortPrice(), b.GetSortPrice(), order);
		}
		
		// 名前順にソート
		private static int SortName(SortItemDataEntity a, SortItemDataEntity b, Const.SortOrder order)
		{
			return SortUtil.CompareString(a.GetSortName(), b.GetSortName(), order);
		}
		
		// パワー順にソート
		private static int SortPower(SortItemDataEntity a, SortItemDataEntity b, Const.SortOrder order)
		{
			return SortUtil.CompareInt(a.GetSortPower(), b.GetSortPower(), order);
		}
		
		// ミート順にソート
		private static int SortMeet(SortItemDataEntity a, SortItemDataEntity b, Const.SortOrder order)
		{
			return SortUtil.CompareInt(a.GetSortMeet(), b.GetSortMeet(), order);
		}
		
		// 走力順にソート
		private static int SortRun(SortItemDataEntity a, SortItemDataEntity b, Const.SortOrder order)
		{
			return SortUtil.CompareInt(a.GetSortRun(), b.GetSortRun(), order);
		}
		
		// 守備力順にソート
		private static int SortFielding(SortItemDataEntity a, SortItemDataEntity b, Const.SortOrder order)
		{
			return SortUtil.CompareInt(a.GetSortFielding(), b.GetSortFielding(), order);
		}
		
		// 球速順にソート
		private static int SortVelocity(SortItemDataEntity a, SortItemDataEntity b, Const.SortOrder order)
		{
			return SortUtil.CompareInt(a.GetSortVelocity(), b.GetSortVelocity(), order);
		}
		
		// 制球力順にソート
		private static int SortControl(SortItemDataEntity a, SortItemDataEntity b, Const.SortOrder order)
		{
			return SortUtil.CompareInt(a.GetSortControl(), b.GetSortControl(), order);
		}
		
		// 変化球順にソート
		private static int SortBreakingBall(SortItemDataEntity a, SortItemDataEntity b, Const.SortOrder order)
		{
			return SortUtil.CompareInt(a.GetSortBreakingBall(), b.GetSortBreakingBall(), order);
		}
		
		// 個数順にソート
		private static int SortAmount(SortItemDataEntity a, SortItemDataEntity b, Const.SortOrder order)
		{
			return SortUtil.CompareInt(a.GetSortAmount(), b.GetSortAmount(), order);
		}
		
		// グレードにソート
		private static int SortGrade(SortItemDataEntity a, SortItemDataEntity b, Const.SortOrder order)
		{
			return SortUtil.CompareInt(a.GetSortGrade(), b.GetSortGrade(), order);
		}
		
		// 取得日順にソート
		private static int SortDate(SortItemDataEntity a, SortItemDataEntity b, Const.SortOrder order)
		{
			// Dates go through CompareDate; the int comparers around it differ only in which
			// getter supplies the key.
			return SortUtil.CompareDate(a.GetSortDate(), b.GetSortDate(), order);
		}
		
		// 経験値順にソート
		private static int SortExperiencePoint(SortItemDataEntity a, SortItemDataEntity b, Const.SortOrder order)
		{
			return SortUtil.CompareInt(a.GetSortExperiencePoint(), b.GetSortExperiencePoint(), order);
		}
		
		// 通常特殊能力順にソート
		private static int SortSkillNormal(SortItemDataEntity a, SortItemDataEntity b, Const.SortOrder order)
		{
			return SortUtil.CompareInt(a.GetSortSkillNormal(), b.GetSortSkillNormal(), order);
		}
		
		// 特殊能力順にソート
		private static int SortSkillActive(SortItemDataEntity a, SortItemDataEntity b, Const.SortOrder order)
		{
			return SortUtil.CompareInt(a.GetSortSkillActive(), b.GetSortSkillActive(), order);
		}
		
		// ソートしない
		private static int SortDummy(SortItemDataEntity a, SortItemDataEntity b, Const.SortOrder order)
		{
			// Reports every pair as equal whatever the order.
			return 0;
		}
				
		public delegate int ShopSortDelegate(Obtero.Models.Data.ShopItemDataEntity a, Obtero.Models.Data.ShopItemDataEntity b, Const.SortOrder order);
	
		// ショップのソート
		public static ShopSortDelegate GetShopSortDelegate(this Const.SortType self)
		{
			switch (self)
			{
				// Resolves to the ShopItemDataEntity overload of SortPrice because the target type
				// is ShopSortDelegate.
				case Const.SortType.Price: return SortPrice;
		        case Const.SortType.Kind: return SortKind;
	    	}
			// Any type other than Price and Kind yields the shop comparer that returns 0.
			return SortDummy;
		}

		// 金額順にソート
		private static int SortPrice(Obtero.Models.Data.ShopItemDataEntity a, Obtero.Models.Data.ShopItemDataEntity b, Const.SortOrder order)
		{
			return SortUtil.CompareInt(a.GetSortPrice(), b.GetSortPrice(), order);
		}

		// 種類順にソート
		private static int SortKind(Obtero.Models.Data.ShopItemDataEntity a, Obtero.Models.Data.ShopItemDataEntity b, Const.SortOrder order)
		{
			// Kind sorting uses the GetSortOrder values as its key, not a separate kind field.
			return SortUtil.CompareInt(a.GetSortOrder(), b.GetSortOrder(), order);
		}
		
		private static int SortDummy(Obtero.Models.Data.ShopItemDataEntity a, Obtero.Models.Data.ShopItemDataEntity b, Const.SortOrder order)
		{
			return 0;
		}
		
		public delegate int CutieGrowthSortDelegate(Obtero.Models.Data.UserCutieGrowthItemData a, Obtero.Models.Data.UserCutieGrowthItemData b, Const.SortOrder order);
		
		/// <summary>
		/// Unlike the first two mappings, unmapped types fall back to the name comparer instead of
		/// a no-op.
		/// </summary>
		public static CutieGrowthSortDelegate GetCutieGrowthSortDelegate(this Const.SortType self)
		{
			switch (self)
			{
		        case Const.SortType.Name: 		return SortName;
		        case Const.SortType.Amount: 	return SortAmount;
		        case Const.SortType.Vitality: 	return SortVitality;
		        case Const.SortType.Intelligence: return SortIntelligence;
		        case Const.SortType.Charm: 		return SortCharm;
		        case Const.SortType.Love: 		return SortLove;
		        case Const.SortType.WaitTime: 	return SortWaitTime;
	    	}
			return SortName;
		}
		
		private static int SortName(Obtero.Models.Data.UserCutieGrowthItemData a, Obtero.Models.Data.UserCutieGrowthItemData b, Const.SortOrder order)
		{
			// A missing master counts as an empty name, so such items compare without throwing.
			return SortUtil.CompareString((null != a.master) ? a.master.name : string.Empty, (null != b.master) ? b.master.name : string.Empty, order);
		}

		private static int SortAmount(Obtero.Models.Data.UserCutieGrowthItemData a, Obtero.Models.Data.UserCutieGrowthItemData b, Const.SortOrder order)
		{
			return SortUtil.CompareInt(a.havingAmount, b.havingAmount, order);
		}
		
		/// <summary>
		/// Ranks by the master's effect value for one ability type. When both effects are nonzero,
		/// they are compared in the requested order. When only one is nonzero, that item comes
		/// first (-1 or 1) whatever the order, so items lacking the ability always trail. For
		/// example, effects 5 and 0 give -1 in both directions. A null master on either side, or
		/// both effects 0, gives 0.
		/// </summary>
		private static int SortAbility(Const.CutieAbilityType abilityType, Obtero.Models.Data.UserCutieGrowthItemData a, Obtero.Models.Data.UserCutieGrowthItemData b, Const.SortOrder order)
		{
			if ((null != a.master) && (null != b.master))
			{
				if ((0 != a.master.GetEffect(abilityType)) && (0 != b.master.GetEffect(abilityType)))
				{
					return SortUtil.CompareInt(a.master.GetEffect(abilityType), b.master.GetEffect(abilityType), order);
				}
				else if (0 != a.master.GetEffect(abilityType))
				{
					return -1;
				}
				else if (0 != b.master.GetEffect(abilityType))
				{
					return 1;
				}
			}
			return 0;
		}
		
		private static int SortVitality(Obtero.Models.Data.UserCutieGrowthItemData a, Obtero.Models.Data.UserCutieGrowthItemData b, Const.SortOrder order)
		{
			return SortAbility(Const.CutieAbilityType.Vitality, a, b, order);
		}
		
		private static int SortIntelligence(Obtero.Models.Data.UserCutieGrowthItemData a, Obtero.Models.Data.UserCutieGrowthItemData b, Const.SortOrder order)
		{
			return SortAbility(Const.CutieAbilityType.Intelligence, a, b, order);
		}

		private static int SortCharm(Obtero.Models.Data.UserCutieGrowthItemData a, Obtero.Models.Data.UserCutieGrowthItemData b, Const.SortOrder order)
		{
			return SortAbility(Const.CutieAbilityType.Charm, a, b, order);
		}

		private static int SortLove(Obtero.Models.Data.UserCutieGrowthItemData a, Obtero.Models.Data.UserCutieGrowthItemData b, Const.SortOrder order)
		{
			return SortAbility(Const.CutieAbilityType.Love, a, b, order);
		}
		
		private static int SortWaitTime(Obtero.Models.Data.UserCutieGrowthItemData a, Obtero.Models.Data.UserCutieGrowthItemData b, Const.SortOrder order)
		{
			// Items without a master count as 0 wait seconds.
			return SortUtil.CompareInt((null != a.master) ? a.master.waitSeconds : 0, (null != b.master) ? b.master.waitSeconds : 0, order);
		}
		
		public delegate int CutieCureSortDelegate(Obtero.Models.Data.UserCutieCureItemData a, Obtero.Models.Data.UserCutieCureItemData b, Const.SortOrder order);
		
		/// <summary>
		/// Only Name and Amount are mapped; every other type falls back to name order.
		/// </summary>
		public static CutieCureSortDelegate GetCutieCureSortDelegate(this Const.SortType self)
		{
			switch (self)
			{
		        case Const.SortType.Name: 		return SortName;
		        case Const.SortType.Amount: 	return SortAmount;
	    	}
			return SortName;
		}
		
		private static int SortName(Obtero.Models.Data.UserCutieCureItemData a, Obtero.Models.Data.UserCutieCureItemData b, Const.SortOrder order)
		{
			// Same empty-name fallback for a missing master as the growth-item name comparer.
			return SortUtil.CompareString((null != a.master) ? a.master.name : string.Empty, (null != b.master) ? b.master.name : string.Empty, order);
		}

		private static int SortAmount(Obtero.Models.Data.UserCutieCureItemData a, Obtero.Models.Data.UserCutieCureItemData b, Const.SortOrder order)
		{
			return SortUtil.CompareInt(a.havingAmount, b.havingAmount, order);
		}
	}
}
