using Obtero.Common;

namespace Obtero.Service
{
	public class RegisterService : RegisterServiceGenerated
	{
		/// <summary>
		/// This device's UUID: made on first use and kept in PlayerPrefs.
		/// </summary>
		public string GetUuid()
		{
			string uuid = StickyPlayerPrefs.GetString(PlayerPrefsKey.UUID);
			if (string.IsNullOrEmpty(uuid))
			{
				uuid = System.Guid.NewGuid().ToString();
				StickyPlayerPrefs.SetString(PlayerPrefsKey.UUID, uuid);
				StickyPlayerPrefs.Save();
			}
			return uuid;
		}
	}
}
