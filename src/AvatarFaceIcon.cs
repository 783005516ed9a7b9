using Obtero.Models.Data;

/// <summary>
/// Which faces the face atlas holds, and the names of its head, face and cap sprites.
/// </summary>
public static class AvatarFaceIcon
{
	/// <summary>
	/// アイコンにする表情 (顔のマスの四隅に一つずつ)
	/// </summary>
	public static readonly BaseAvatarAnimation.Face[] enabledFaces =
	{
		BaseAvatarAnimation.Face.Normal,
		BaseAvatarAnimation.Face.Joy,
		BaseAvatarAnimation.Face.Sad,
		BaseAvatarAnimation.Face.Surprise,
	};

	/// <summary>
	/// The head sprite, one with a cap and one without
	/// </summary>
	public static string GetHeadSpriteName(int avatarId, int capId)
	{
		bool wearCap = capId != PlayerAvatarAnimationData.DICT_BASE_AVATAR_ITEM_ID[ItemBase.ItemType.Cap];
		return string.Format("head_{0}_{1}", avatarId, wearCap ? "cap" : "nocap");
	}

	public static string GetFaceSpriteName(int avatarId, int glassesId, BaseAvatarAnimation.Face face)
	{
		return string.Format("face_{0}_{1}_{2}", avatarId, glassesId, (int)face);
	}

	public static string GetCapSpriteName(int capId, int emblemId)
	{
		return string.Format("cap_{0}_{1}", capId, emblemId);
	}
}
