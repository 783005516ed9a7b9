/*
 * Contract for entities that carry pager data, which can be read and replaced.
 */
namespace Obtero.Models.Data
{
	public interface WithPageEntity
	{
		PagerData pager { get; set; }
	}
}
