/*
 * Contract for entities that expose a nullable sort priority, so an entity may have none.
 */
namespace Obtero.Models.Data
{
	public interface SortPriorityEntity
	{
		int? sortPriority { get; }
	}
}
