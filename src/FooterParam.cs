/// <summary>
/// A scene's footer: its type, scrolling, the line, and the buttons.
/// </summary>
public class FooterParam
{
	public CommonScene.FooterType footerType;
	public bool useScroll;
	public bool useLine;
	public Button.ButtonParams[] buttons;

	public FooterParam(CommonScene.FooterType footerType, bool useScroll, bool useLine, params Button.ButtonParams[] buttons)
	{
		this.footerType = footerType;
		this.useScroll = useScroll;
		this.useLine = useLine;
		this.buttons = buttons;
	}
}
