/*
 * Supplies the death forecast icon to ForecastIconVfxBase through its ResourcePath and
 * FORECAST_ICON_NAME overrides, and passes the card view and resource manager straight to the base
 * constructor.
 */
using Wizard.Battle.Resource;

namespace Wizard.Battle.View.Vfx {
    public class ForecastDeathIconAttachVfx : ForecastIconVfxBase {
        public const string ICON = "forecast_death";

        private const float FIELD_OFFSET = 5f;

        protected override string ResourcePath {
            get { return "UI/Battle/ForecastDeath"; }
        }

        protected override string FORECAST_ICON_NAME {
            get { return ICON; }
        }

        public ForecastDeathIconAttachVfx(IBattleCardView view, IBattleResourceMgr resourceMgr) : base(view, resourceMgr) {
        }
    }
}
