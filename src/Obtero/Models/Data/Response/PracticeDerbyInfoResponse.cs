using System;

namespace Obtero.Models.Data.Response
{
	[Serializable]
	public class PracticeDerbyInfoResponse : AbstractEntity
	{
	}
}
