using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// ビルドごとの設定: read from the build settings file shipped in Resources (build_preference.json).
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
