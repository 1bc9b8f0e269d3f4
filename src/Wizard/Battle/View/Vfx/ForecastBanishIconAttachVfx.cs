/*
 * Supplies the banish forecast icon to ForecastIconVfxBase by overriding its resource path and
 * icon name, and passes the card view and resource manager straight to the base constructor.
 */
using Wizard.Battle.Resource;

namespace Wizard.Battle.View.Vfx {
    public class ForecastBanishIconAttachVfx : ForecastIconVfxBase {
        public const string ICON = "forecast_banish";

        protected override string ResourcePath {
            get { return "UI/Battle/ForecastBanish"; }
        }

        protected override string FORECAST_ICON_NAME {
            get { return ICON; }
        }

        public ForecastBanishIconAttachVfx(IBattleCardView view, IBattleResourceMgr resourceMgr) : base(view, resourceMgr) {
        }
    }
}
