using UnityEngine;

namespace Wizard.Battle.View
{
    /// <summary>
    /// A card as shown in the battle: the card it shows and where a forecast icon goes on it.
    /// </summary>
    public interface IBattleCardView
    {
        GameObject gameObject { get; }

        BattleCardBase CardInfo { get; }

        Vector3 ForecastIconPosition { get; }
    }
}
