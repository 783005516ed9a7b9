namespace Obtero.Models.Data
{
	/// <summary>
	/// キューティーアバターの見た目
	/// </summary>
	public class CutieAvatarAnimationData
	{
		public int cutieId;
	}
}
