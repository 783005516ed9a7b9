namespace Obtero.Service
{
	public class PracticeService : PracticeServiceGenerated
	{
	}
}
