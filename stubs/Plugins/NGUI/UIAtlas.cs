// Stands in for NGUI: UIAtlas, a material and the list of sprites cut from its texture.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public Material spriteMaterial;
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public Texture texture { get { return spriteMaterial != null ? spriteMaterial.mainTexture : null; } }

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (UISpriteData sprite in spriteList)
        {
            if (sprite.name == name) return sprite;
        }
        return null;
    }
}
