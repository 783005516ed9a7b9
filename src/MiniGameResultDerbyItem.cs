using System.Collections.Generic;
using Obtero.Models.Data;

/// <summary>
/// The derby's next reward (by derby points)
/// </summary>
public class MiniGameResultDerbyItem : MiniGameResultItem
{
	public void SetUp(EventPointIncentiveSectionData next, List<EventPointIncentiveSectionData> incentives)
	{
		Setup(next, incentives);
	}
}
