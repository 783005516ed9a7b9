// Stand-in for Unity's Material copy constructor (engine not available here): a new material with the source's name
// and main texture.
namespace UnityEngine
{
    public partial class Material
    {
        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
        }
    }
}
