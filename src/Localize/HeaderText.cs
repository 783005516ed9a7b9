using System;
using Beltelio.Util;

namespace Localize
{
	/// <summary>
	/// Screen headers: the strings file's "header_" key of a scene, e.g. "header_game_top" for
	/// GameTopScene.
	/// </summary>
	public static class HeaderText
	{
		public static string Get(Type sceneType)
		{
			return Localization.instance.Get("header_" + StringUtil.CamelToSnake(sceneType.Name.Replace("Scene", "")));
		}
	}
}
