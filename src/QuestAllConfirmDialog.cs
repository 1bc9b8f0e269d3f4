using System.Linq;
using UnityEngine;

/// <summary>
/// The quest list dialog's content: a row for each mission the quest's finish data lists, common
/// missions first, with its text and points.
/// </summary>
public class QuestAllConfirmDialog : MonoBehaviour
{
    // Distance between two rows.
    const float ROW_HEIGHT = 60f;

    [SerializeField]
    GameObject _missionRowOriginal;

    public void CreateQuestAllConfirmDialog()
    {
        QuestFinishDetail questFinishData = QuestFinish.data;
        var missionList = questFinishData.CommonMissionClearInfoList.Concat(questFinishData.CharacterMissionClearInfoList).ToList();
        for (int index = 0; index < missionList.Count; index++)
        {
            GameObject row = Instantiate(this._missionRowOriginal, this._missionRowOriginal.transform.parent);
            row.name = "MissionRow" + index;
            row.transform.localPosition = this._missionRowOriginal.transform.localPosition + Vector3.down * ROW_HEIGHT * index;
            row.transform.Find("Text").GetComponent<UILabel>().text = missionList[index].MissionText;
            row.transform.Find("Point").GetComponent<UILabel>().text = "+" + missionList[index].MissionPoint;
            row.SetActive(true);
        }
    }
}
