/*
 * Builds an AI virtual-field card from a battle card, copying its index, cost, name, side and
 * tribes on top of the shared basic initialization; follower checks rest only on IsUnit.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
	public class DeckVirtualCard : AIVirtualCard
	{
		public DeckVirtualCard(BattleCardBase card, AIVirtualField field) : base(card, field)
		{
		}

		public DeckVirtualCard(DeckVirtualCard original, AIVirtualField field) : base(original, field)
		{
		}

		/// <summary>
		/// The play pattern argument is ignored.
		/// </summary>
		public override bool IsFollower(List<int> playPtn)
		{
			return this.IsUnit;
		}

		protected override void InitializeFromBattleCardBase(BattleCardBase origin)
		{
			this.CardIndex = origin.Index;
			this.InitializeFromBattleCardBaseBasic(origin);
			this.Cost = origin.Cost;
			this.CardName = origin.BaseParameter.CardName;
			this.IsPlayer = origin.IsPlayer;
			// A null or empty tribe list leaves the card with no appended tribes.
			if (origin.Tribe != null && 0 < origin.Tribe.Count)
			{
				for (int i = 0; i < origin.Tribe.Count; i++)
				{
					this.AppendTribe(origin.Tribe[i]);
				}
			}
		}

	}

}
