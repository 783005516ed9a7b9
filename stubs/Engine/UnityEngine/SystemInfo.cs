// Stand-in for Unity's SystemInfo (engine not available here): a device that supports only the ARGB32 and Default render texture formats.
namespace UnityEngine
{
    public static partial class SystemInfo
    {
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format)
        {
            return format == RenderTextureFormat.ARGB32 || format == RenderTextureFormat.Default;
        }
    }
}
