/// <summary>
/// 効果音
/// </summary>
public enum SeId
{
	Button,
	Cancel,
	GlobalMenu,
	GaugeUp,
}
