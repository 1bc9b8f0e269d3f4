/*
 * Builds an AI virtual card for a summoned battle card, copying the basic fields, name and tribes,
 * and always marking it as neither a spell nor a leader.
 */
using System;
using System.Collections.Generic;

namespace Wizard
{
	public class SummonedVirtualCard : AIVirtualCard
	{
		public SummonedVirtualCard(BattleCardBase card, AIVirtualField field) : base(card, field)
		{
		}

		protected override void InitializeFromBattleCardBase(BattleCardBase origin)
		{
			this.InitializeFromBattleCardBaseBasic(origin);
			this.CardName = origin.BaseParameter.CardName;
			// These flags are set to false whatever the source card holds.
			this.IsSpell = false;
			this.IsLeader = false;
			if (origin.Tribe != null && 0 < origin.Tribe.Count)
			{
				for (int i = 0; i < origin.Tribe.Count; i++)
				{
					this.AppendTribe(origin.Tribe[i]);
				}
			}
		}

		public override bool IsFollower(List<int> playPtn)
		{
			return this.IsUnit;
		}

	}
}
