// Stand-in for Unity's Material (engine not available here): keeps its main texture.
namespace UnityEngine
{
    public partial class Material : Object
    {
        internal Material()
        {
        }

        public Texture mainTexture { get; set; }
    }
}
