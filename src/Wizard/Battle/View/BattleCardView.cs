using UnityEngine;

namespace Wizard.Battle.View
{
    /// <summary>
    /// A card on the field ("card_INDEX"): its name, attack/life and selection mark; a tap hands
    /// the card to the battle's touch control.
    /// </summary>
    public class BattleCardView : MonoBehaviour, IBattleCardView
    {
        [SerializeField]
        private UILabel _name;

        [SerializeField]
        private UILabel _stats;

        [SerializeField]
        private GameObject _selected;

        public BattleCardBase CardInfo { get; private set; }

        public Vector3 ForecastIconPosition
        {
            get { return new Vector3(0f, 90f, 0f); }
        }

        public void Set(BattleCardBase card)
        {
            CardInfo = card;
            card.View = this;
            gameObject.name = "card_" + card.Index;
            _name.text = card.BaseParameter.CardName;
        }

        public void Refresh()
        {
            _stats.text = CardInfo.Atk + "/" + CardInfo.Life;
        }

        public void SetSelected(bool isSelected)
        {
            _selected.SetActive(isSelected);
        }

        private void OnClick()
        {
            BattleManagerBase.GetIns().TouchControl.TouchCard(CardInfo);
        }
    }
}
