/*
 * Contract for equipment sets, with a read-only set number and a settable equipped flag.
 */
namespace Obtero.Models.Data
{
	public interface UserEquipmentSetEntity
	{
		int setNumber { get; }

		bool isEquipped { get; set; }
	}
}
