using System.Collections.Generic;

namespace Wizard
{
	/// <summary>
	/// The AI's copy of a card, read from the battle (or from another copy) for the virtual field
	/// it is made for.
	/// </summary>
	public abstract class AIVirtualCard
	{
		public int CardIndex { get; protected set; }
		public int Cost { get; protected set; }
		public string CardName { get; protected set; }
		public bool IsPlayer { get; protected set; }
		public bool IsUnit { get; protected set; }
		public bool IsSpell { get; protected set; }
		public bool IsLeader { get; protected set; }
		public List<string> Tribes { get; private set; }

		protected AIVirtualCard(BattleCardBase card, AIVirtualField field)
		{
			this.Tribes = new List<string>();
			this.InitializeFromBattleCardBase(card);
		}

		protected AIVirtualCard(AIVirtualCard original, AIVirtualField field)
		{
			this.CardIndex = original.CardIndex;
			this.Cost = original.Cost;
			this.CardName = original.CardName;
			this.IsPlayer = original.IsPlayer;
			this.IsUnit = original.IsUnit;
			this.IsSpell = original.IsSpell;
			this.IsLeader = original.IsLeader;
			this.Tribes = new List<string>(original.Tribes);
		}

		public abstract bool IsFollower(List<int> playPtn);

		protected abstract void InitializeFromBattleCardBase(BattleCardBase origin);

		/// <summary>
		/// What every copy takes from the live card: whether it is a unit, a spell or the leader.
		/// </summary>
		protected void InitializeFromBattleCardBaseBasic(BattleCardBase origin)
		{
			this.IsUnit = origin.IsUnit;
			this.IsSpell = origin.IsSpell;
			this.IsLeader = origin.IsClass;
		}

		protected void AppendTribe(string tribe)
		{
			this.Tribes.Add(tribe);
		}

		public override string ToString()
		{
			return this.GetType().Name + " #" + this.CardIndex + " " + this.CardName + " cost " + this.Cost
				+ (this.IsPlayer ? " player" : " enemy") + " tribes [" + string.Join(",", this.Tribes) + "]"
				+ (this.IsFollower(null) ? " follower" : "") + (this.IsSpell ? " spell" : "") + (this.IsLeader ? " leader" : "");
		}
	}
}
