namespace Wizard
{
	/// <summary>What an AI move does.</summary>
	public enum AIOperationType
	{
		Play,
		Attack,
	}
}
