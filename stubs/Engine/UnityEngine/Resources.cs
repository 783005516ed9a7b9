// Stand-in for Unity's Resources and TextAsset (engine not available here): assets read from the "Resources" folder
// next to the running assembly. Text from <path>.json, .txt or .bytes; a Texture2D of the size in <path>.png's header
// (blank, no pixels). The same asset object is returned until it is destroyed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public partial class TextAsset : Object
    {
        private readonly byte[] _bytes;

        internal TextAsset(byte[] bytes)
        {
            _bytes = bytes;
        }

        public byte[] bytes { get { return _bytes; } }

        public string text
        {
            get
            {
                int bom = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(_bytes, bom, _bytes.Length - bom);
            }
        }
    }

    public static partial class Resources
    {
        private static readonly string[] TextExtensions = { ".json", ".txt", ".bytes" };
        private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path;
            Object asset;
            if (!_loaded.TryGetValue(key, out asset) || asset == null)
            {
                asset = Read(path, typeof(T));
                _loaded[key] = asset;
            }
            return asset as T;
        }

        internal static void Clear()
        {
            _loaded.Clear();
        }

        private static Object Read(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string extension in TextExtensions)
                {
                    if (File.Exists(file + extension))
                    {
                        return new TextAsset(File.ReadAllBytes(file + extension)) { name = name };
                    }
                }
            }
            if (type.IsAssignableFrom(typeof(Texture2D)) && File.Exists(file + ".png"))
            {
                // PNG: 8-byte signature, then the IHDR chunk (length, "IHDR", width, height as big-endian ints).
                byte[] head = new byte[24];
                int read;
                using (FileStream stream = File.OpenRead(file + ".png"))
                {
                    read = stream.Read(head, 0, head.Length);
                }
                bool png = read == 24 && head[1] == 'P' && head[2] == 'N' && head[3] == 'G';
                return new Texture2D(png ? BigEndian(head, 16) : 0, png ? BigEndian(head, 20) : 0) { name = name };
            }
            return null;
        }

        private static int BigEndian(byte[] b, int i)
        {
            return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];
        }
    }
}
