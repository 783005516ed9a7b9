// Stand-in for Unity's Application.OpenURL (engine not available here): records and prints each URL instead of opening it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Application
    {
        /// <summary>Every URL passed to OpenURL, oldest first (cleared by FrameDriver.Reset).</summary>
        public static readonly List<string> openedURLs = new List<string>();

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }
    }
}
