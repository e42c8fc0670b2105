/*
 * Counts down the minutes until the mini dungeon ticket reset and shows them in the info popup's
 * ticket panel. Start takes the count from the logic object's InitRemainMin and records the server
 * local time. Update ticks only in whole minutes and writes hours and minutes with localized unit
 * words. When the count reaches zero or passes below it, Update refills RemainTicket from the
 * configured value, updates the ticket count text and starts the day again.
 */
using System;
using NBase;
using NGameObject.NControl;
using NGameObject.NControl.NMiniDungeonPopup.NInfoPopup;
using NGameObject.NObject;
using Swift.Infra;
using UnityEngine;


namespace NGameProcess.NField.NHandler.NMonoBehaviour.NUI.NMiniDungeon
{
	public class InitRemainTimer : ALogicObjectComponent2<NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.InitRemainTimer>
	{
		private DateTime lastUpdateTime;
		/// <summary>
		/// Minutes left until the reset, lowered by the whole minutes counted on each tick.
		/// </summary>
		private int initRemainMin;
			
		public 	InitRemainTimer()
		{
		}

		public override void Start()
		{
			// Without a logic object both Start and Update do nothing, so the fields stay at their
			// defaults.
			if( LogicObject == null )
				return;
			
			lastUpdateTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			initRemainMin = LogicObject.InitRemainMin;
		}
		
		public override void Update()
		{
			if( LogicObject == null )
				return;
			
			Logic.NFeature.User user = Logic.Static.Entity.User;
			Logic.NFeature.NProperty.World world = user.Property.World;

			DateTime currentTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			TimeSpan elapsedTimeSpan = ( currentTime - lastUpdateTime );
			
			// The whole elapsed minutes are counted, so the tick happens once a full minute has
			// passed since the last tick.
			int elapsedMin = (int)elapsedTimeSpan.TotalMinutes;
			if ( elapsedMin < 1)
				return;
			
			// The last tick time is advanced by the counted minutes, so leftover seconds carry
			// over to the next tick.
			lastUpdateTime = lastUpdateTime.AddMinutes( elapsedMin );
			
			initRemainMin -= elapsedMin;
			// A negative count means the reset passed during the gap, so it is wrapped into one
			// day; -5 gives ((-5 % 1440) + 1440) % 1440 = 1435.
			bool passedReset = initRemainMin < 0;
			if( passedReset )
				initRemainMin = ( ( initRemainMin % ( 24*60 ) ) + 24*60 ) % ( 24*60 );
			// For example, 135 minutes splits into hour 2 and min 15.
			int hour = initRemainMin / 60;
			int min = initRemainMin % 60;

			MiniDungeonPopup control = NGameObject.NObject.Static.Instance.Field.MiniDungeonPopup.Control;
			string strHour = string.Format("{0}", hour);
			// {0:0#} pads minutes to two digits, so 7 shows as 07; hours are not padded.
			string strMin = string.Format("{0:0#}", min);

            ClientLogic.Table.NFlyweight.NLanguage.Language.Static language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
            string hourString = language.GetMessage("MiniDungeonPopup_Hour");
            string minString = language.GetMessage("MiniDungeonPopup_Min");

            string resultString = strHour.ToString() + hourString + " " + strMin.ToString() + minString;

			control.InfoPopup.Ticket.TextInitRemainTime.SetText( resultString );
			
			if( ( hour == 0 && min == 0 ) || passedReset )
			{
				// An exact zero starts a full day of 1440 minutes, while a wrapped value already
				// holds the time into the next day.
				if( initRemainMin == 0 )
					initRemainMin = 24*60;
				// Tickets are refilled locally from the configured MiniDungeonTicket value, and
				// the ticket count text is updated to match.
				user.Property.MiniDungeon.RemainTicket = Logic.NConfig.Static.NService.InitTime.MiniDungeonTicket;
				control.InfoPopup.Ticket.TextTicketCount.SetText( user.Property.MiniDungeon.RemainTicket.ToString() );
			}			
		}		
	}	
}
