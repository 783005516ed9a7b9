/*
 * Serializable AbstractEntity subclass without members, carrying nothing.
 */
using System;

namespace Obtero.Models.Data
{
	[Serializable]
	public class MeteorBrickData : AbstractEntity
	{
	}
}
