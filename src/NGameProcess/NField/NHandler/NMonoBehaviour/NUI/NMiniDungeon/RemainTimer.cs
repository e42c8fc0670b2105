/*
 * Counts down the mini dungeon's remaining seconds and shows them as minutes and seconds in the
 * dungeon info panel. Start takes remainSec from the logic object and records the server local
 * time. Each Update that finds at least a second elapsed subtracts one second, moves the reference
 * time to now and writes both texts.
 */
using System;
using NBase;
using NGameObject.NObject;
using NGameObject.NControl;
using NGameObject.NControl.NMiniDungeon;
using Swift.Infra;
using UnityEngine;

namespace NGameProcess.NField.NHandler.NMonoBehaviour.NUI.NMiniDungeon
{
	public class RemainTimer : ALogicObjectComponent2<NGameObject.NControl.NMiniDungeon.RemainTimer>
	{
		private DateTime lastUpdateTime;
		private int remainSec;
			
		public 	RemainTimer()
		{
		}
		
		public override void Start()
		{
			if( LogicObject == null )
				return;
			
			lastUpdateTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			remainSec = LogicObject.RemainSec;
		}
		
		public override void Update()
		{			
			if( LogicObject == null )
				return;
			
			Logic.NFeature.User user = Logic.Static.Entity.User;
			Logic.NFeature.NProperty.World world = user.Property.World;
			
			DateTime currentTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			TimeSpan elapsedTimeSpan = ( currentTime - lastUpdateTime );
			
			if ( elapsedTimeSpan.Seconds < 1)
				return;
			
			lastUpdateTime = currentTime;
			
			remainSec--;			
			// For example, 125 seconds splits into min 2 and sec 5.
			int min = remainSec / 60;
			int sec = remainSec % 60;

			// Below zero the count is held at 0 and the texts are not rewritten, so the display
			// keeps its last values.
			if(remainSec < 0)
			{
				remainSec = 0;
				return;
			}
			
			MiniDungeon control = NGameObject.NObject.Static.Instance.Field.MiniDungeon.Control;
			string strMin = string.Format("{0}", min);
			// Seconds are padded to two digits, so 5 shows as 05.
			string strSec = string.Format("{0:0#}", sec);

			control.Info.TextRemainMin.SetText( strMin );
			control.Info.TextRemainSec.SetText( strSec );		
		}		
	}
}
