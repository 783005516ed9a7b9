using System.Collections.Generic;
using Obtero.Models.Data;

/// <summary>
/// ダービーの次の報酬 (by derby points)
/// </summary>
public class MiniGameResultDerbyItem : MiniGameResultItem
{
	public void SetUp(EventPointIncentiveSectionData next, List<EventPointIncentiveSectionData> incentives)
	{
		Setup(next, incentives);
	}
}
