/*
 * List extensions for equipment sets keyed by setNumber: sort ascending by number, mark only the
 * matching set as equipped, and find a set by its equipped flag or its number.
 */
using System;
using System.Collections.Generic;

namespace Obtero.Models.Data
{
	public static class UserEquipmentSetExt
	{
	 	public static void SortEquipmentSetList<T>(this List<T> equipmentSetList) where T: UserEquipmentSetEntity
	 	{
	 		equipmentSetList.Sort((T a, T b) => a.setNumber - b.setNumber);
	 	}
	 	
		public static void UpdateEquippedSet<T>(this List<T> equipmentSetList, int setNumber) where T: UserEquipmentSetEntity
		{
			foreach (var equipmentSet in equipmentSetList)
			{
				// Also clears isEquipped on every other set, so if no set matches setNumber, none
				// stays equipped.
				equipmentSet.isEquipped = (equipmentSet.setNumber == setNumber);
			}
		}
		
		/// <summary>
		/// Returns the first set flagged isEquipped, or default(T) when none is.
		/// </summary>
		public static T GetEquippedSet<T>(this List<T> equipmentSetList) where T : UserEquipmentSetEntity
		{
			foreach (var equipmentSet in equipmentSetList)
			{
				if (equipmentSet.isEquipped)
				{
					return equipmentSet;
				}
			}
			return default(T);
		}
		
		public static T GetEquipmentSet<T>(this List<T> equipmentSetList, int setNumber) where T : UserEquipmentSetEntity
		{
			foreach (var equipmentSet in equipmentSetList)
			{
				if (equipmentSet.setNumber == setNumber)
				{
					return equipmentSet;
				}
			}
			return default(T);
		}
	}
}
