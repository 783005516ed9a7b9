namespace Obtero.Service
{
	/// <summary>
	/// Practice API: nothing is added to the generated part yet.
	/// </summary>
	public class PracticeService : PracticeServiceGenerated
	{
	}
}
