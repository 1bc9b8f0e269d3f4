// Stand-in for the NGUI UI toolkit: a sheet of named sprites that UISprites draw from.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();
}
