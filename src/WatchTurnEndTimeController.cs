/*
 * Turns off the timer-driven turn end for a watched battle. Its property never reports a
 * countdown, a forced turn end is always refused, and the timer display is never moved, while
 * construction passes straight to the base controller.
 */
using System;
using UnityEngine;
using DG.Tweening;
using LandScape;
using BattleTest;
using BattleTest.BattleSetUtil;
using UnityEngine.UI;
using BE = AppliDataList.MasterTable.BattleEffectAppliMaster;
using Random = UnityEngine.Random;

public class WatchTurnEndTimeController : TurnEndTimeController
{
	/// <summary>
	/// 観戦用
	/// タイマーにてターンを終了するかのプロパティ
	/// </summary>
	protected override bool IsTurnTimeDecrement {
		get {
			return false;
		}
		// Assignments are dropped, so the getter keeps returning false.
		set {
		}
	}
	public WatchTurnEndTimeController(BattleManagerBase battleMgr, BattlePlayer battlePlayer, ITurnEndButtonUI turnEnd)
		: base(battleMgr, battlePlayer, turnEnd) {
	}
	protected override bool CompulsionTurnEnd()
	{
		// Never forces the turn to end.
		return false;
	}
	/// <summary>
	/// 現在時間の更新
	/// </summary>
	/// <param name='timeDifference'>
	/// 時間差分
	/// </param>
	/// <param name="isShowingAlert">
	/// アラート表示中か？
	/// </param>
	protected override void UpdateTimerPosition(float timeDifference, bool isShowingAlert)
	{
	}
}
