/*
 * Connects a UI button to open the battle log, after first cancelling any card selection in
 * progress. It shifts the button's anchor for the iPhone X layout, and other code can enable,
 * disable or hide the button.
 */
using UnityEngine;

namespace Wizard.Battle.UI
{
	public class BattleLogButton : MonoBehaviour
	{
		/// <summary>
		/// Horizontal pixel offset applied to the anchor when UIManager reports an iPhone X.
		/// </summary>
		private float IPHONEX_LEFT_BORDER = 80F;

		[SerializeField]
		private UIButton _button;

		void Start()
		{
			// The selection is cancelled before the log is shown, so no card stays selected behind
			// the log window.
			_button.onClick.Add(new EventDelegate(delegate ()
			{
				CancelUserSelect();
				BattleLogManager.GetInstance().ShowLog(BattleLogWindow.BattleLogType.Battle, true);
			}));

			UIManager.GetInstance().AttachAtlas(gameObject, true);

			//////////////////////////////////////////////////
			//iPhoneXを考慮したレイアウト編集(左側のみ
			//////////////////////////////////////////////////
			if (UIManager.IsIphoneX)
			{
				// The offset is applied only when the object has an anchor, and the anchor is
				// enabled after the offset is set.
				UIAnchor anchor = gameObject.GetComponent<UIAnchor>();
				if (anchor != null)
				{
					anchor.pixelOffset = new Vector2(IPHONEX_LEFT_BORDER, 0);
					anchor.enabled = true;
				}
			}
		}

		//////////////////////////////////////////////////
		/// ボタン状態
		//////////////////////////////////////////////////
		/// <summary>
		/// 選択状態をキャンセルする
		/// </summary>
		private void CancelUserSelect()
		{
			// Each guard returns quietly: when spectating, with no battle manager, with no player,
			// or when no selection is in progress.
			if (GameMgr.GetIns().IsWatchBattle) { return; }

			BattleManagerBase mgr = BattleManagerBase.GetIns();
			if (mgr == null) { return; }

			BattlePlayer player = mgr.BattlePlayer;
			if (player == null) { return; }

			BattlePlayerBattleView view = player.PlayerBattleView;
			if (view.IsSelecting != true) { return; }

			mgr.TouchControl.SelectCancelActCard();
		}

		public void EnableButton()
		{
			_button.isEnabled = true;
		}

		public void DisableButton()
		{
			_button.isEnabled = false;
		}

		public void SetActive(bool isActive)
		{
			_button.gameObject.SetActive(isActive);
		}
	}
}
