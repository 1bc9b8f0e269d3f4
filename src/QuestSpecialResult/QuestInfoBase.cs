using System.Collections;
using UnityEngine;

namespace QuestSpecialResult
{
    /// <summary>
    /// A panel of the special quest result: the quest's points before this battle's points were
    /// added or after, and the count from one to the other.
    /// </summary>
    public abstract class QuestInfoBase : MonoBehaviour
    {
        // Time the points take to count up.
        const float POINT_ANIMATION_DURATION = 1f;

        [SerializeField]
        UILabel _pointLabel;

        [SerializeField]
        UILabel _addPointLabel;

        public void SetInfoBeforeAddingPoint()
        {
            this.SetPoint(QuestFinish.data.CurrentPoint - QuestFinish.data.GetTotalAddPoint());
        }

        public void SetInfoAfterAddingPoint()
        {
            this.SetPoint(QuestFinish.data.CurrentPoint);
        }

        /// <summary>Counts the points up from before to after, frame by frame.</summary>
        public IEnumerator PlayPointAnimationCoroutine()
        {
            int addPoint = QuestFinish.data.GetTotalAddPoint();
            int beforePoint = QuestFinish.data.CurrentPoint - addPoint;
            for (float time = 0f; time < POINT_ANIMATION_DURATION; time += Time.deltaTime)
            {
                this.SetPoint(beforePoint + Mathf.RoundToInt(addPoint * time / POINT_ANIMATION_DURATION));
                yield return null;
            }
            this.SetInfoAfterAddingPoint();
        }

        void SetPoint(int point)
        {
            this._pointLabel.text = point.ToString();
            int addPoint = QuestFinish.data.GetTotalAddPoint();
            this._addPointLabel.text = string.Format("{0}{1}", addPoint >= 0 ? "+" : string.Empty, addPoint);
        }
    }
}
