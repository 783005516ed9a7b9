using System;
using Beltelio;

namespace Obtero.Models.State
{
	/// <summary>
	/// プロフィールの状態: the team whose page is shown.
	/// </summary>
	[Serializable]
	public class ProfileState
	{
		public long teamId;

		/// <summary>
		/// そのチームのトップへ (sceneParam goes to the scene)
		/// </summary>
		public void ChangeSceneToTeamTop(long teamId, object sceneParam)
		{
			this.teamId = teamId;
			SceneManager.Instance.ChangeScene<TeamTopScene>(sceneParam);
		}
	}
}
