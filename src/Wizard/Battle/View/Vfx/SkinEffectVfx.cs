using System;
using UnityEngine;

namespace Wizard.Battle.View.Vfx
{
    /// <summary>Shows a skin's effect under the spine object on the given layer; the effect runs on by itself.</summary>
    public class SkinEffectVfx : VfxBase
    {
        private readonly Func<EffectBattle> _getEffect;
        private readonly Transform _parent;
        private readonly int _layer;

        public SkinEffectVfx(Func<EffectBattle> getEffect, Transform parent, int layer)
        {
            _getEffect = getEffect;
            _parent = parent;
            _layer = layer;
        }

        public override void Play()
        {
            EffectBattle effect = _getEffect();
            effect.transform.SetParent(_parent, false);
            MotionUtils.SetLayerAll(effect.gameObject, _layer);
            effect.gameObject.SetActive(true);
            IsEnd = true;
        }
    }
}
