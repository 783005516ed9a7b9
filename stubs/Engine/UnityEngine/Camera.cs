// Stand-in for Unity's Camera (engine not available here): keeps its target texture and aspect; renders nothing.
namespace UnityEngine
{
    public sealed partial class Camera : Behaviour
    {
        [field: SerializeField]
        public RenderTexture targetTexture { get; set; }

        [field: SerializeField]
        public float aspect { get; set; } = 1f;
    }
}
