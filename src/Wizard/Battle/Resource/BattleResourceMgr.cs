using UnityEngine;

namespace Wizard.Battle.Resource
{
    /// <summary>Loads the battle's views through the game's resource manager.</summary>
    public class BattleResourceMgr : IBattleResourceMgr
    {
        public GameObject LoadObject(string path)
        {
            return Cute.Toolbox.ResourcesManager.LoadObject<GameObject>(path);
        }
    }
}
