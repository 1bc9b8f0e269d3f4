namespace Wizard.Battle.Player.ClassCharacter
{
    /// <summary>A side's leader; NullClassCharacter is the one for no leader. Nothing calls a leader through this type, so it names no member.</summary>
    public interface IClassCharacter
    {
    }
}
