namespace Wizard.Battle.Recovery
{
    /// <summary>Keeps no recovery record: the battle can't be recovered.</summary>
    public class NullRecoveryRecordManager : IRecoveryRecordManager
    {
    }
}
