// Host-side helper (not Unity API): prints a hierarchy so a screen can be read. One line an object, indented by depth:
// name, [inactive] when not activeSelf, the local position when not zero, label text, sprite and atlas names, texture
// name and size, and widget size when set.
using System;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
    public static partial class ScreenDump
    {
        public static string Dump(GameObject root)
        {
            var text = new StringBuilder();
            Append(text, root, 0);
            return text.ToString();
        }

        public static void Print(GameObject root)
        {
            Console.Write(Dump(root));
        }

        private static void Append(StringBuilder text, GameObject go, int depth)
        {
            if (go == null)
            {
                return;
            }
            text.Append(' ', depth * 2).Append(go.name);
            if (!go.activeSelf)
            {
                text.Append(" [inactive]");
            }
            Vector3 p = go.transform.localPosition;
            if (p != Vector3.zero)
            {
                text.Append(string.Format(CultureInfo.InvariantCulture, " at ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z));
            }
            foreach (Component component in go.components)
            {
                var label = component as UILabel;
                var sprite = component as UISprite;
                var texture = component as UITexture;
                var widget = component as UIWidget;
                if (label is object)
                {
                    text.Append(" label \"").Append(label.text.Replace("\n", "\\n")).Append('"');
                }
                if (sprite is object)
                {
                    text.Append(" sprite ").Append(sprite.spriteName ?? "(none)");
                    if (sprite.atlas != null)
                    {
                        text.Append(" atlas ").Append(sprite.atlas.name);
                    }
                }
                if (texture is object)
                {
                    Texture t = texture.mainTexture;
                    text.Append(" texture ").Append(t != null ? t.name + " " + t.width + "x" + t.height : "(none)");
                }
                if (widget is object && (widget.width != 0 || widget.height != 0))
                {
                    text.Append(" size ").Append(widget.width).Append('x').Append(widget.height);
                }
            }
            text.Append('\n');
            foreach (Transform child in go.transform.children)
            {
                Append(text, child.gameObject, depth + 1);
            }
        }
    }
}
