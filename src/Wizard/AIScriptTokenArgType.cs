namespace Wizard
{
	/// <summary>How the AI's script picks its targets.</summary>
	public enum AIScriptTokenArgType
	{
		Random,
		Select,
	}
}
