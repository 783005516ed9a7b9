using System.Collections.Generic;
using Beltelio;

/// <summary>
/// 効果音・BGM の再生. Each sound played is kept, as "se Id", "se Id pitch P" or "bgm Id".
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
	/// 効果付きで鳴らす (on one of the effect sources, at a pitch)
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
