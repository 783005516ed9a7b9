using System;

namespace Obtero.Models.Data
{
	/// <summary>
	/// Base of every model read from the server's JSON.
	/// </summary>
	[Serializable]
	public class AbstractEntity
	{
	}
}
