// Stand-in for the NGUI UI library: an atlas, its named sprites with their sizes.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteData
{
    public string name = "Sprite";
    public int width;
    public int height;
}

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name))
            return null;
        for (int i = 0; i < spriteList.Count; ++i)
        {
            if (spriteList[i].name == name)
                return spriteList[i];
        }
        return null;
    }
}
