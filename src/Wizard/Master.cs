using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Wizard
{
    /// <summary>The game's master tables, read from Resources/Master when first used.</summary>
    public class Master
    {
        private Dictionary<string, List<HighRankEffectInfo>> _highRankEffect;
        private JsonData _classChara;

        /// <summary>The effects of each high-rank skin's evolve motions, by "class_" + skin id.</summary>
        public Dictionary<string, List<HighRankEffectInfo>> HighRankEffect
        {
            get
            {
                if (_highRankEffect == null)
                {
                    _highRankEffect = JsonMapper.ToObject<Dictionary<string, List<HighRankEffectInfo>>>(Resources.Load<TextAsset>("Master/HighRankEffect").text);
                }
                return _highRankEffect;
            }
        }

        /// <summary>The class characters ("chara", by id) and the high-rank skins ("high_rank_skin").</summary>
        public JsonData ClassChara
        {
            get
            {
                if (_classChara == null)
                {
                    _classChara = JsonMapper.ToObject(Resources.Load<TextAsset>("Master/ClassChara").text);
                }
                return _classChara;
            }
        }
    }
}
