using Obtero.Models.Data;
using Obtero.Models.State;

namespace Obtero.Service
{
	/// <summary>
	/// プロフィール
	/// </summary>
	public class ProfileServiceGenerated : AbstractService
	{
		public static ProfileServiceGenerated New()
		{
			return new ProfileServiceGenerated();
		}

		/// <summary>
		/// The profile state, made and kept by StateManager on first use.
		/// </summary>
		public ProfileState GetState()
		{
			ProfileState state = StateManager.Instance.GetState<ProfileState>();
			if (state == null)
			{
				state = new ProfileState();
				StateManager.Instance.SetState(state);
			}
			return state;
		}
	}
}
