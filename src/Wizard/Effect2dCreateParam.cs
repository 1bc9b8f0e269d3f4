using System;
using System.Collections.Generic;
using UnityEngine;

namespace Wizard
{
    /// <summary>
    /// What a 2D effect is made from.
    /// </summary>
    public class Effect2dCreateParam
    {
        public GameObject Parent;
        public string EffectName;
        public List<string> UnloadAssetList;
        public Action MaterialSetEndCallback;
    }
}
