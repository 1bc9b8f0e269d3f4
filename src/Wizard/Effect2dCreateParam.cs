using System;
using System.Collections.Generic;
using UnityEngine;

namespace Wizard
{
    /// <summary>
    /// What a 2D effect is made from: its name, the object it goes under, the asset group its
    /// assets join (released with the group) and the call once its materials are set.
    /// </summary>
    public class Effect2dCreateParam
    {
        public GameObject Parent;
        public string EffectName;
        public List<string> UnloadAssetList;
        public Action MaterialSetEndCallback;
    }
}
