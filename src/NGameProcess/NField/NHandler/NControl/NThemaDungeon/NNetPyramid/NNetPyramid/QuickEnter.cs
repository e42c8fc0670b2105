/*
 * Sends a quick-enter request for the net pyramid entry and mode on screen, with true as the third
 * argument. It uses the same guards as Create: the enterSend flag blocks repeat sends, and a party
 * member only sees a notice.
 */
using System;
using NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid;
using Logic.NPerform.NGame.NThemaDungeon.NNetPyramid;
using Logic.NFeature.NProperty;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NNetPyramid
{
	public class QuickEnter : NBase.NObject.IHandler
	{
		public QuickEnter( )
		{
		}

		public void OnDown( )
		{
		}

		public void OnLongDown( )
		{
		}

		public void OnHover( )
		{
		}

		public void OnUp( )
		{
			ThemaDungeon themaDungeon = Logic.Static.Entity.User.ThemaDungeon;
			// Create sets the same enterSend flag, so one pending request of either kind blocks
			// both buttons.
			if (themaDungeon.enterSend)
				return;
			
			if (Logic.Static.Entity.User.Property.Player.Party != null)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Netts_PartyEnter");
				return;
			}
				
			// The flag is raised only after the party check passes, just before the indexes are
			// read and the request is sent.
			themaDungeon.enterSend = true;
			
			NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.NetPyramid netPyramidTable = NGameObject.NObject.Static.Instance.Field.NetPyramid;
			
			int realIndex = netPyramidTable.Flyweight.Index.Value ;
			int modeIndex = netPyramidTable.ModeIndex ;
			Logic.NPerform.NGame.NThemaDungeon.NNetPyramid.QA_QuickEnter.Send(realIndex,modeIndex,true);
			Logic.Static.Entity.User.ThemaDungeon.NetPyramid.Clear();
		}
	}
}
