namespace Obtero.Service
{
	/// <summary>
	/// 練習: nothing is added to the generated part yet.
	/// </summary>
	public class PracticeService : PracticeServiceGenerated
	{
	}
}
