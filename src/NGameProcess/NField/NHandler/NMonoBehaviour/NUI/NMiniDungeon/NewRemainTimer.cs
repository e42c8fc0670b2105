/*
 * Shows a minutes-and-seconds countdown in the mini-dungeon info panel, starting from
 * LogicObject.RemainSec on the first Update and showing 0 and 00 once the end time has passed.
 */
using System;
using UIBase;
using NGameObject;
using NGameProcess;
using Logic.NFeature;
using ClientLogic.Table.NFlyweight.NItem;
using Logic.NFeature.NProperty;
using NGameObject.NControl.NMiniDungeon;
using NGameObject.NControl;
using NGameObject.NObject;
using ClientLogic.Table.NFlyweight.NLanguage;
using Swift.Infra.Clock;

namespace NGameProcess.NField.NHandler.NMonoBehaviour.NUI.NMiniDungeon
{
	public class NewRemainTimer : NBase.ALogicObjectComponent2<NGameObject.NControl.NMiniDungeon.NewRemainTimer>
	{
		private System.DateTime	lastUpdateTime = System.DateTime.MinValue;
		private System.DateTime	endTime = System.DateTime.MinValue;

		#region Unity Callback

		public override void	Start() 
		{
			if (null == LogicObject)
				return;

			lastUpdateTime = System.DateTime.MinValue;
			endTime = System.DateTime.MinValue;
		}

		public override void Update()
		{
			if (null == LogicObject)
				return;

			var miniDungeon = NGameObject.NObject.Static.Instance.Field.NewMiniDungeon.Control;

            if (lastUpdateTime == System.DateTime.MinValue)
            {
				// For example, RemainSec 125 sets endTime to 2 minutes 5 seconds from now.
				endTime = Swift.Infra.Clock.Static.ServerTime.LocalTime().AddSeconds((double)LogicObject.RemainSec);
            }

			var user = Logic.Static.Entity.User;
			var world = user.Property.World;
			var nowTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			var timeDelta = nowTime - lastUpdateTime;

			// Checks the seconds part of the gap since the last draw, so steady frames redraw
			// about once a second.
			if (1 > timeDelta.Seconds) 
				return;

			lastUpdateTime = nowTime;

			if (endTime < nowTime) {
				miniDungeon.Info.TextRemainMin.SetText("0", false);
				miniDungeon.Info.TextRemainSec.SetText("00", false);
				return;
			}

			var remainTime = endTime - nowTime;
			// Minutes come from TotalMinutes truncated, so they can exceed 59; 125 seconds shows
			// "2" and "05".
			var remainTimeMin = string.Format ("{0}", (int)remainTime.TotalMinutes);
			var remainTimeSec = string.Format ("{0:0#}", remainTime.Seconds);
			miniDungeon.Info.TextRemainMin.SetText (remainTimeMin, false);
			miniDungeon.Info.TextRemainSec.SetText (remainTimeSec, false);
		}
        #endregion
	}
};
