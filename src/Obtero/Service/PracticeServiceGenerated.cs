using Obtero.Models.Data;
using Obtero.Models.State;

namespace Obtero.Service
{
	public class PracticeServiceGenerated
	{
		public static PracticeService New()
		{
			return new PracticeService();
		}

		/// <summary>
		/// The practice state, made and kept by StateManager on first use.
		/// </summary>
		public PracticeState GetState()
		{
			PracticeState state = StateManager.Instance.GetState<PracticeState>();
			if (state == null)
			{
				state = new PracticeState();
				StateManager.Instance.SetState(state);
			}
			return state;
		}
	}
}
