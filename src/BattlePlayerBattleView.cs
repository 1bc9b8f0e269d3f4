using System.Collections.Generic;
using UnityEngine;
using Wizard.Battle.View;

/// <summary>A side's part of the Battle view: its PP total and its field of cards.</summary>
public class BattlePlayerBattleView : MonoBehaviour
{
    private const float CARD_SPACING = 160f;

    [SerializeField]
    private UILabel _ppLabel;

    [SerializeField]
    private GameObject _field;

    /// <summary>True while one of this side's followers is chosen to attack.</summary>
    public bool IsSelecting { get; set; }

    /// <summary>The side's EP panel; the player's leader carries it.</summary>
    public GameObject EpPanel;

    public void ShowPpTotal(int total)
    {
        _ppLabel.text = total.ToString();
    }

    /// <summary>One card view per card on the field, in order; the views of cards gone are removed.</summary>
    public void Refresh(List<BattleCardBase> fieldCards)
    {
        foreach (BattleCardView view in _field.GetComponentsInChildren<BattleCardView>(true))
        {
            if (!fieldCards.Contains(view.CardInfo))
            {
                Destroy(view.gameObject);
            }
        }
        for (int i = 0; i < fieldCards.Count; i++)
        {
            BattleCardBase card = fieldCards[i];
            if (card.View == null)
            {
                GameObject prefab = BattleManagerBase.GetIns().BattleResourceMgr.LoadObject("UI/Battle/BattleCard");
                NGUITools.AddChild(_field, prefab).GetComponent<BattleCardView>().Set(card);
            }
            card.View.transform.localPosition = new Vector3(i * CARD_SPACING, 0f, 0f);
            card.View.Refresh();
        }
    }
}
