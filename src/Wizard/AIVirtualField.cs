using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// The battle as the AI (the enemy side) reads it at its turn: a copy of each card in its deck
	/// and of each card on its field that a skill summoned.
	/// </summary>
	public class AIVirtualField
	{
		public List<AIVirtualCard> Cards { get; private set; }

		public AIVirtualField(BattleManagerBase mgr)
		{
			this.Cards = new List<AIVirtualCard>();
			foreach (BattleCardBase card in mgr.BattleEnemy.Cards)
			{
				if (!card.IsOnField)
				{
					this.Cards.Add(new DeckVirtualCard(card, this));
				}
				else if (card.IsSummoned)
				{
					this.Cards.Add(new SummonedVirtualCard(card, this));
				}
			}
		}
	}
}
