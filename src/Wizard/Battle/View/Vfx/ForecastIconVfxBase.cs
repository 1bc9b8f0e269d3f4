using UnityEngine;
using Wizard.Battle.Resource;

namespace Wizard.Battle.View.Vfx
{
    /// <summary>
    /// Attaches a forecast icon to a card's view: loads ResourcePath, names the copy
    /// FORECAST_ICON_NAME, puts it under the view and places it with Setup.
    /// </summary>
    public abstract class ForecastIconVfxBase : VfxBase
    {
        /// <summary>Depth in front of the card.</summary>
        protected const float OFFSET_Z = -1f;

        protected readonly IBattleCardView _view;
        private readonly IBattleResourceMgr _resourceMgr;

        protected abstract string ResourcePath { get; }

        protected abstract string FORECAST_ICON_NAME { get; }

        protected ForecastIconVfxBase(IBattleCardView view, IBattleResourceMgr resourceMgr)
        {
            _view = view;
            _resourceMgr = resourceMgr;
        }

        public override void Play()
        {
            GameObject icon = NGUITools.AddChild(_view.gameObject, _resourceMgr.LoadObject(ResourcePath));
            icon.name = FORECAST_ICON_NAME;
            Setup(icon);
            IsEnd = true;
        }

        protected virtual void Setup(GameObject iconObject)
        {
            iconObject.transform.localPosition = _view.ForecastIconPosition + new Vector3(0f, 0f, OFFSET_Z);
        }
    }
}
