/*
 * Shows the time left until the mini-dungeon ticket reset in the info popup and redraws it at most
 * once a minute. The first Update derives endTime from InitRemainMin. When the countdown reaches
 * its last minute, the ticket count is set to the configured value, the ticket icons and plus
 * label are refreshed, and endTime moves forward 24 hours.
 */
using System;
using UIBase;
using NGameObject;
using NGameProcess;
using NGameObject.NControl.NMiniDungeonPopup.NInfoPopup;
using Logic.NFeature;
using ClientLogic.Table.NFlyweight.NItem;
using Logic.NFeature.NProperty;
using NGameObject.NControl.NMiniDungeon;
using NGameObject.NControl;
using NGameObject.NObject;
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameObject.NControl.NMiniDungeonPopup;
using Swift.Infra.Clock;

namespace NGameProcess.NField.NHandler.NMonoBehaviour.NUI.NMiniDungeon
{	
	public class NewInitRemainTimer : NBase.ALogicObjectComponent2<NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewInitRemainTimer>
	{
		/// <summary>
		/// MinValue means nothing has been drawn yet. The first Update then sets endTime, and
		/// because the gap since MinValue is huge, it draws at once.
		/// </summary>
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
			
			if (lastUpdateTime == System.DateTime.MinValue)
			{
				// For example, InitRemainMin 90 at 10:00 gives an endTime of 11:30.
				endTime = Swift.Infra.Clock.Static.ServerTime.LocalTime().AddMinutes((double)LogicObject.InitRemainMin );
			}

			var user = Logic.Static.Entity.User;
			var world = user.Property.World;
			var nowTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			
			var timeDelta = nowTime - lastUpdateTime;

			if (1 > timeDelta.TotalMinutes) 
				return;
			
			lastUpdateTime = nowTime;
			
			var miniDungeon = NGameObject.NObject.Static.Instance.Field.NewMiniDungeonPopup.Control;
			
			
			var initTime = endTime - nowTime;  // 초기화 남은 시간
			// Only the Hours and Minutes parts are shown. For example, 1 hour 5 minutes left
			// prints "1", the hour word, a space, "05" and the minute word.
			var remainTimeHour = string.Format ("{0}", initTime.Hours); // - 출력시간 ( 0시간 00분 )
			var remainTimeMin = string.Format ("{0:0#}", initTime.Minutes); // - 출력시간 ( 0시간 00분 )
			var languageItem = Language.Static.Instance;
			var hour = languageItem.GetMessage("MiniDungeonPopup_Hour");
			var min = languageItem.GetMessage ("MiniDungeonPopup_Min");
			var showRemainTimer = remainTimeHour.ToString () + hour + " " + remainTimeMin.ToString () + min;
			miniDungeon.InfoPopup.Ticket.TextInitRemainTime.SetText (showRemainTimer, false);
			
			// True once less than a minute remains or the time has passed. endTime then advances
			// one day, so 11:30 becomes 11:30 the next day.
			if(0 >= initTime.Hours && 0 >= initTime.Minutes){ //초기화 시간 지났을시 티킷초기화
				var maxIndex	= 1440; // 24시간
				endTime = endTime.AddMinutes (maxIndex);
				user.Property.MiniDungeon.RemainTicket = Logic.NConfig.Static.NService.InitTime.MiniDungeonTicket;
				var correctRemainTicket = user.Property.MiniDungeon.RemainTicket;
				
				miniDungeon.InfoPopup.Ticket.RemainTicketCount = correctRemainTicket;
				
				// Above three tickets the extra count is shown; for example, 5 tickets print "+2".
				if(3 < correctRemainTicket){
					miniDungeon.InfoPopup.Ticket.TextRemainTicketPlusObject.SetActive(true);
					miniDungeon.InfoPopup.Ticket.TextRemainTicketPlus.SetText("+" + (correctRemainTicket - 3), false); //+ 표시				
				}
			
				if(null != miniDungeon.InfoPopup.Ticket.ChargingTicketList){
					// Lights the first min(count, 3) icons; for example, 2 tickets turn on indices
					// 0 and 1 and turn the rest off.
					var index = (correctRemainTicket > 3) ? 3 : correctRemainTicket;
					var list = miniDungeon.InfoPopup.Ticket.ChargingTicketList;
					for(int i=0; i<list.Count; i++){
						if(i <= index - 1){
							list[i].TicketOnOff(true);
						}else{
							list[i].TicketOnOff(false);
						}
					}
				}
			}
		}
		#endregion
	}
};
