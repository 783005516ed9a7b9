/*
 * New returns the RegisterService subclass, whose GetUuid callers use.
 */
namespace Obtero.Service
{
	/// <summary>
	/// 登録まわり
	/// </summary>
	public class RegisterServiceGenerated : AbstractService
	{
		public static RegisterService New()
		{
			return new RegisterService();
		}
	}
}
