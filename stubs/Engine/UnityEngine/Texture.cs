// Stand-in for Unity's Texture, Texture2D, RenderTexture and RenderTextureFormat (engine not available here):
// data objects that keep their size and format; nothing is drawn.
namespace UnityEngine
{
    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        ARGB4444 = 5,
        Default = 7,
    }

    public partial class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public partial class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public partial class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public int depth { get; private set; }
        public RenderTextureFormat format { get; private set; }

        /// <summary>Frees the (here imaginary) pixels; the object stays usable.</summary>
        public void Release()
        {
        }
    }
}
