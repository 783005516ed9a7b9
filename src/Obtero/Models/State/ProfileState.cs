using System;
using Beltelio;

namespace Obtero.Models.State
{
	/// <summary>
	/// Profile state: the team whose page is shown.
	/// </summary>
	[Serializable]
	public class ProfileState
	{
		public long teamId;

		/// <summary>
		/// Opens the team's top (sceneParam goes to the scene)
		/// </summary>
		public void ChangeSceneToTeamTop(long teamId, object sceneParam)
		{
			this.teamId = teamId;
			SceneManager.Instance.ChangeScene<TeamTopScene>(sceneParam);
		}
	}
}
