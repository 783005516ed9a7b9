// Stand-in for NGUI's UIAtlas and UISpriteData (plugin not available here): a material and the named rectangles of its
// texture. A new atlas has a blank material, as an atlas made in the editor always has one.
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class UIAtlas : MonoBehaviour
{
    [SerializeField]
    private Material _material = new Material();

    [SerializeField]
    private List<UISpriteData> _sprites = new List<UISpriteData>();

    public Material spriteMaterial
    {
        get { return _material; }
        set { _material = value; }
    }

    public List<UISpriteData> spriteList
    {
        get { return _sprites; }
        set { _sprites = value ?? new List<UISpriteData>(); }
    }

    /// <summary>The sprite of that name, or null.</summary>
    public UISpriteData GetSprite(string name)
    {
        return _sprites.Find(s => s.name == name);
    }
}

[Serializable]
public partial class UISpriteData
{
    public string name = "Sprite";
    public int x;
    public int y;
    public int width;
    public int height;

    public void SetRect(int x, int y, int width, int height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }
}
