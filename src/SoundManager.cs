using System.Collections.Generic;
using Beltelio;

/// <summary>
/// Plays SE and BGM. Each sound played is kept, as "se Id", "se Id pitch P" or "bgm Id".
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
	public readonly List<string> played = new List<string>();

	public BgmId? currentBgm { get; private set; }

	public void PlaySE(SeId seId, int sourceIndex = 0)
	{
		played.Add("se " + seId);
	}

	/// <summary>
	/// Plays with an effect (on one of the effect sources, at a pitch)
	/// </summary>
	public void PlaySEByEffect(SeId seId, int loopCount, EffectSESourceIndex sourceIndex, float pitch)
	{
		played.Add("se " + seId + " pitch " + pitch.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture));
	}

	public void PlayBGM(BgmId bgmId)
	{
		currentBgm = bgmId;
		played.Add("bgm " + bgmId);
	}
}
