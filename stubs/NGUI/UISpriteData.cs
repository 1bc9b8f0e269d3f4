// Stand-in for the NGUI UI toolkit: one named sprite of an atlas.
using System;

[Serializable]
public class UISpriteData
{
    public string name;
}
