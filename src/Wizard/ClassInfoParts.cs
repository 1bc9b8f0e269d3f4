using UnityEngine;

namespace Wizard
{
    /// <summary>
    /// The name plate of the story being played: the leader and its class, or the section's name.
    /// </summary>
    public class ClassInfoParts : MonoBehaviour
    {
        [SerializeField]
        private UILabel _nameLabel;
        [SerializeField]
        private UILabel _classLabel;

        public void InitByCharaId(int charaId)
        {
            ClassCharacterMasterData chara = GameMgr.GetIns().GetDataMgr().GetCharaPrmByCharaId(charaId);
            _nameLabel.text = chara.name;
            _classLabel.text = SystemText.Get("Class_" + chara.class_id);
        }

        public void InitBySectionName(string sectionName)
        {
            _nameLabel.text = sectionName;
            _classLabel.text = "";
        }
    }
}
