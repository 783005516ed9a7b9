using System;

namespace Beltelio.Logic.Backend
{
	/// <summary>
	/// Sends a request and reports its result, possibly from another thread.
	/// </summary>
	public interface IBackendSender
	{
		void Send(BackendRequest request, BackendOption[] options, Action<BackendResult> onComplete);
	}
}
