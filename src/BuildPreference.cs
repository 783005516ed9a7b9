using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Build settings, read from build_preference.json in Resources.
/// </summary>
public class BuildPreference
{
	/// <summary>
	/// Lobi コミュニティのカテゴリID
	/// </summary>
	[JsonProperty("lobi_community_id")]
	public string lobiCommunityId;

	public BuildPreference()
	{
		JsonConvert.PopulateObject(Resources.Load<TextAsset>("build_preference").text, this);
	}
}
