/*
 * Declares the eight tutorial calls as abstract methods, each with its own parameterless success
 * delegate and an OnFailure. New constructs TutorialService, so that subclass must supply all
 * eight bodies; this class holds no request code of its own.
 */
namespace Obtero.Service
{
	/// <summary>
	/// Tutorial API (written by hand in TutorialService)
	/// </summary>
	public abstract class TutorialServiceGenerated : AbstractService
	{
		public delegate void OnSuccessTutorialJson();

		public delegate void OnSuccessCompleteFirstTimeGame();

		public delegate void OnSuccessPassCheckPoint();

		public delegate void OnSuccessPassCheckPointUser();

		public delegate void OnSuccessTutorialTeamSelectJson();

		public delegate void OnSuccessTutorialGameConstJson();

		public delegate void OnSuccessTutorialGameJson();

		public delegate void OnSuccessTutorialExtensionJson();

		public static TutorialService New()
		{
			return new TutorialService();
		}

		public abstract void TutorialJson(int avatarId, OnSuccessTutorialJson onSuccess, OnFailure onFailure);

		public abstract void CompleteFirstTimeGame(OnSuccessCompleteFirstTimeGame onSuccess, OnFailure onFailure);

		/// <summary>
		/// PassCheckPoint takes a uuid along with the check point, while PassCheckPointUser takes
		/// the check point alone.
		/// </summary>
		public abstract void PassCheckPoint(string uuid, int checkPoint, OnSuccessPassCheckPoint onSuccess, OnFailure onFailure);

		public abstract void PassCheckPointUser(int checkPoint, OnSuccessPassCheckPointUser onSuccess, OnFailure onFailure);

		public abstract void TutorialTeamSelectJson(int avatarId, OnSuccessTutorialTeamSelectJson onSuccess, OnFailure onFailure);

		public abstract void TutorialGameConstJson(OnSuccessTutorialGameConstJson onSuccess, OnFailure onFailure);

		/// <summary>
		/// The fielding position type is the only argument besides the callbacks.
		/// </summary>
		public abstract void TutorialGameJson(Const.FieldingPositionType positionType, OnSuccessTutorialGameJson onSuccess, OnFailure onFailure);

		public abstract void TutorialExtensionJson(OnSuccessTutorialExtensionJson onSuccess, OnFailure onFailure);
	}
}
