/// <summary>
/// BGM
/// </summary>
public enum BgmId
{
	Practice,
}
