// Stand-in for UnityEngine renderers (Renderer, MeshRenderer, SkinnedMeshRenderer): hold materials; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
}
