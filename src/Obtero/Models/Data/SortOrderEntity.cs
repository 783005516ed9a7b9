/*
 * Contract for entities that expose a nullable sort order, so an entity may have none.
 */
namespace Obtero.Models.Data
{
	public interface SortOrderEntity
	{
		int? sortOrder { get; }
	}
}
