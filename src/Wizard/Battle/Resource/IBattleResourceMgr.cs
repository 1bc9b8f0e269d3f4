using UnityEngine;

namespace Wizard.Battle.Resource
{
    /// <summary>Where the battle loads its views from.</summary>
    public interface IBattleResourceMgr
    {
        GameObject LoadObject(string path);
    }
}
