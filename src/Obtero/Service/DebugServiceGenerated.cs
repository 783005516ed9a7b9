/*
 * Declares the debug game calls as abstract methods. Each one takes a success callback with no
 * arguments and the shared failure callback. New returns a new DebugService.
 */
namespace Obtero.Service
{
	/// <summary>
	/// Debug API (written by hand in DebugService)
	/// </summary>
	public abstract class DebugServiceGenerated : AbstractService
	{
		public delegate void OnSuccessGameDrawLots();

		public delegate void OnSuccessGameAnnounceStarter();

		public delegate void OnSuccessGameStartInning();

		public delegate void OnSuccessGamePostProcess();

		public static DebugService New()
		{
			return new DebugService();
		}

		/// <summary>
		/// Unlike the other three calls, this one takes no game id.
		/// </summary>
		public abstract void GameDrawLots(OnSuccessGameDrawLots onSuccess, OnFailure onFailure);

		public abstract void GameAnnounceStarter(long gameId, OnSuccessGameAnnounceStarter onSuccess, OnFailure onFailure);

		public abstract void GameStartInning(long gameId, OnSuccessGameStartInning onSuccess, OnFailure onFailure);

		public abstract void GamePostProcess(long gameId, OnSuccessGamePostProcess onSuccess, OnFailure onFailure);
	}
}
