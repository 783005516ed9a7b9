/*
 * Maps a fielding position to its server id, which is the enum's own integer value.
 */
using Obtero.Const;

namespace Obtero
{
	public static class FieldingPositionTypeExt
	{
		/// <summary>
		/// サーバーに送る守備位置ID
		/// </summary>
		public static int GetId(this FieldingPositionType positionType)
		{
			return (int)positionType;
		}
	}
}
