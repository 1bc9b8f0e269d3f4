namespace Wizard.Battle.Recovery
{
    /// <summary>
    /// The recovery record manager of a battle that keeps no record (the tutorial's).
    /// </summary>
    public class NullRecoveryRecordManager
    {
    }
}
