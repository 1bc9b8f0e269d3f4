/*
 * Records, for one acting card, groups of cards to discard, each tagged with the select type that
 * chose it, kept in the order they are added.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Wizard
{
	public class AIDiscardInfo
	{
		public AIVirtualCard Actor { get; private set; }

		/// <summary>
		/// Stays null until the first AddDiscardTargetsAndSelectType call, so readers must check
		/// for null.
		/// </summary>
		public List<DiscardTargetAndSelectTypePair> TargetsAndSelectTypePairs { get; private set; }

		public AIDiscardInfo(AIVirtualCard actor)
		{
			this.Actor = actor;
		}

		public void AddDiscardTargetsAndSelectType(AIScriptTokenArgType selectType, List<AIVirtualCard> discardTargets)
		{
			if (this.TargetsAndSelectTypePairs == null)
			{
				this.TargetsAndSelectTypePairs = new List<DiscardTargetAndSelectTypePair>();
			}

			// Duplicate pairs are kept, and the passed targets list is stored by reference.
			this.TargetsAndSelectTypePairs.Add(new DiscardTargetAndSelectTypePair(selectType, discardTargets));
		}

		public class DiscardTargetAndSelectTypePair
		{
			public AIScriptTokenArgType SelectType { get; private set; }

			public List<AIVirtualCard> DiscardTargets { get; private set; }

			public DiscardTargetAndSelectTypePair(AIScriptTokenArgType selectType, List<AIVirtualCard> targets)
			{
				this.SelectType = selectType;
				this.DiscardTargets = targets;
			}
		}
	}
}
