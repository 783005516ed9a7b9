/// <summary>
/// Sound pitches: a repeated sound (the gauge) starts at its min pitch and rises by its up pitch
/// to its max; other sounds stay at 1.
/// </summary>
public static class SeIdExt
{
	public static float GetMinPitch(this SeId seId)
	{
		return seId == SeId.GaugeUp ? 0.8f : 1f;
	}

	public static float GetMaxPitch(this SeId seId)
	{
		return seId == SeId.GaugeUp ? 1.6f : 1f;
	}

	public static float GetUpPitch(this SeId seId)
	{
		return seId == SeId.GaugeUp ? 0.05f : 0f;
	}
}
