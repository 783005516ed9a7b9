using System;

namespace Obtero.Models.Data
{
	/// <summary>
	/// A term. DateTime.MinValue at either end leaves that side open.
	/// </summary>
	public interface TermEntity
	{
		DateTime startAt { get; }

		DateTime endAt { get; }
	}
}
