/*
 * One row of the battle log's info list. Two labels receive a description and a value, and the
 * standard separator can be shown or hidden, while the avatar objects are public for other code to
 * use.
 */
using UnityEngine;

using Wizard.Script;

namespace Wizard.Battle.UI
{
	public class BattleLogInfoItem : MonoBehaviour
	{
		/// 説明
		[SerializeField]
		private UILabel _description;

		/// ２段目
		[SerializeField]
		private UILabel _value;

		/// アバター（ウィジェット）
		[SerializeField]
		public GameObject _widget;

		/// アバター（サモン）
		[SerializeField]
		public GameObject _summon;

		/// セパレーター（標準）
		[SerializeField]
		public GameObject _normalSeparator;

		public GameObject FusionAliment;

		public void SetDescValue(string desc, string value)
		{
			this._description.text = desc;
			this._value.text = value;
		}

		/// <summary>
		/// Separator設定
		/// </summary>
		public void SetActiveSepatator(bool active)
		{
			// Separator
			this._normalSeparator.SetActive(active);
		}
	}
}
