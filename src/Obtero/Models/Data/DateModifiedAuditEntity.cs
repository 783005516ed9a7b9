/*
 * A contract for entities that expose creation and update times as settable properties.
 */
using System;

namespace Obtero.Models.Data
{
	public interface DateModifiedAuditEntity
	{
		DateTime createdAt { get; set; }

		DateTime updatedAt { get; set; }
	}
}
