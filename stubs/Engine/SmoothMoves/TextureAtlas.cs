// Stand-in for SmoothMoves' TextureAtlas (plugin not available here): an atlas asset: its material (whose main texture
// is the atlas texture) and the name and UV rectangle of each texture in it. A new atlas has a blank material.
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
    public partial class TextureAtlas : Object
    {
        public Material material = new Material();
        public List<string> textureNames = new List<string>();
        public List<Rect> uvs = new List<Rect>();
    }
}
