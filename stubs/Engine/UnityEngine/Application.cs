// Stand-in for Unity's Application (engine not available here). persistentDataPath is the folder named by the
// PROGRAM_DATA_DIR environment variable, else a "Program" folder in the user's local data folder; made when first asked for.
using System;
using System.IO;

namespace UnityEngine
{
    public static partial class Application
    {
        private static string _persistentDataPath;

        public static string persistentDataPath
        {
            get
            {
                if (_persistentDataPath == null)
                {
                    string dir = Environment.GetEnvironmentVariable("PROGRAM_DATA_DIR");
                    _persistentDataPath = string.IsNullOrEmpty(dir)
                        ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Program")
                        : dir;
                    Directory.CreateDirectory(_persistentDataPath);
                }
                return _persistentDataPath;
            }
            set { _persistentDataPath = value; }
        }
    }
}
