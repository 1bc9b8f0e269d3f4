/*
 * Shows the random-skill forecast icon on a card view: the overrides give ForecastIconVfxBase its
 * resource path and icon name, and Setup lifts the icon above its forecast position on non-class
 * cards.
 */
using UnityEngine;
using Wizard.Battle.Resource;

namespace Wizard.Battle.View.Vfx {
    public class ForecastRandomSkillUseCardVfx : ForecastIconVfxBase {
        public const string ICON = "forecast_random";

        private const float FIELD_OFFSET = 35f;

        protected override string ResourcePath {
            get { return "UI/Battle/ForecastRandom"; }
        }

        protected override string FORECAST_ICON_NAME {
            get { return ICON; }
        }

        public ForecastRandomSkillUseCardVfx(IBattleCardView view, IBattleResourceMgr resourceMgr) : base(view, resourceMgr) {
        }

        public static ForecastRandomSkillUseCardVfx Create(IBattleCardView view, IBattleResourceMgr resourceMgr) {
            return new ForecastRandomSkillUseCardVfx(view, resourceMgr);
        }

        /// <summary>
        /// Runs after base.Setup, so this position is the last one written, and class cards are
        /// left as base.Setup leaves them. Example: ForecastIconPosition (0, 10, 0) gives (0, 45,
        /// OFFSET_Z).
        /// </summary>
        protected override void Setup(GameObject iconObject) {
            base.Setup(iconObject);
            if(!_view.CardInfo.IsClass) {
                iconObject.transform.localPosition = _view.ForecastIconPosition + new Vector3(0f, FIELD_OFFSET, OFFSET_Z);
            }
        }
    }
}
