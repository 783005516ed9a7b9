/// <summary>
/// 効果付き効果音の再生元
/// </summary>
public enum EffectSESourceIndex
{
	Index1,
}
