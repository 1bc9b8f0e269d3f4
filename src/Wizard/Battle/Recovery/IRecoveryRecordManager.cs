namespace Wizard.Battle.Recovery
{
    /// <summary>Keeps the record a broken-off battle is recovered from.</summary>
    public interface IRecoveryRecordManager
    {
    }
}
