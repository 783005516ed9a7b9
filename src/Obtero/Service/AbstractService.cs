/*
 * Base class for the services, defining the failure callback that receives the failed call's
 * Metadata.
 */
using Obtero.Models.Data;

namespace Obtero.Service
{
	/// <summary>
	/// サービスの基底
	/// </summary>
	public abstract class AbstractService
	{
		public delegate void OnFailure(Metadata metadata);
	}
}
