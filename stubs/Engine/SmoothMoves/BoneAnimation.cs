// Stand-in for SmoothMoves' BoneAnimation (plugin not available here): nothing moves or is drawn; it keeps which clip
// plays, which bones are hidden, which bone textures are swapped (by atlas and texture name, to a texture of one of its
// texture atlases), the mesh colour and the materials it draws with (one per texture atlas, swappable and restorable).
// Its bones are its descendant objects of the bone's name.
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
    public partial class BoneAnimation : MonoBehaviour
    {
        public List<TextureAtlas> textureAtlases = new List<TextureAtlas>();
        public bool updateColors;

        private readonly HashSet<string> _hiddenBones = new HashSet<string>();
        private readonly Dictionary<string, Dictionary<string, string>> _swaps = new Dictionary<string, Dictionary<string, string>>();
        private List<Material> _materials;

        /// <summary>The clip played last (host-side).</summary>
        public string clipName { get; private set; }

        /// <summary>Whether that clip plays (host-side).</summary>
        public bool isPlaying { get; private set; }

        /// <summary>The colour the mesh is drawn in (host-side).</summary>
        public Color meshColor { get; private set; } = Color.white;

        /// <summary>The materials the mesh is drawn with, in the order of textureAtlases (host-side: the renderer's materials).</summary>
        public List<Material> materials
        {
            get { return _materials ?? (_materials = textureAtlases.ConvertAll(atlas => atlas.material)); }
        }

        public void Play(string clipName)
        {
            this.clipName = clipName;
            isPlaying = true;
        }

        public bool IsPlaying(string clipName)
        {
            return isPlaying && this.clipName == clipName;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void HideBone(string boneName, bool hide)
        {
            if (hide)
            {
                _hiddenBones.Add(boneName);
            }
            else
            {
                _hiddenBones.Remove(boneName);
            }
        }

        /// <summary>Host-side.</summary>
        public bool IsBoneHidden(string boneName)
        {
            return _hiddenBones.Contains(boneName);
        }

        /// <summary>The bone shows newTextureName of the atlas newAtlasName where it showed originalTextureName of originalAtlasName.</summary>
        public void SwapBoneTexture(string boneName, string originalAtlasName, string originalTextureName, string newAtlasName, string newTextureName)
        {
            if (!textureAtlases.Exists(atlas => atlas.name == newAtlasName && atlas.textureNames.Contains(newTextureName)))
            {
                Debug.LogError("SwapBoneTexture: no texture " + newTextureName + " in an atlas " + newAtlasName + " of " + name);
                return;
            }
            Dictionary<string, string> swaps;
            if (!_swaps.TryGetValue(boneName, out swaps))
            {
                _swaps[boneName] = swaps = new Dictionary<string, string>();
            }
            swaps[originalAtlasName + "/" + originalTextureName] = newAtlasName + "/" + newTextureName;
        }

        public void RestoreBoneTexture(string boneName)
        {
            _swaps.Remove(boneName);
        }

        /// <summary>Host-side: "atlas/texture" that the bone shows in place of that texture.</summary>
        public string GetBoneTexture(string boneName, string atlasName, string textureName)
        {
            Dictionary<string, string> swaps;
            string shown;
            string key = atlasName + "/" + textureName;
            return _swaps.TryGetValue(boneName, out swaps) && swaps.TryGetValue(key, out shown) ? shown : key;
        }

        public void SetMeshColor(Color color)
        {
            meshColor = color;
        }

        public void SwapMaterial(Material originalMaterial, Material newMaterial)
        {
            int index = textureAtlases.FindIndex(atlas => atlas.material == originalMaterial);
            if (index >= 0)
            {
                materials[index] = newMaterial;
            }
        }

        public void RestoreOriginalMaterials()
        {
            _materials = null;
        }

        public Transform GetBoneTransform(string boneName)
        {
            return FindBone(transform, boneName);
        }

        private static Transform FindBone(Transform parent, string boneName)
        {
            foreach (Transform child in parent.children)
            {
                Transform found = child.name == boneName ? child : FindBone(child, boneName);
                if (found is object)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
