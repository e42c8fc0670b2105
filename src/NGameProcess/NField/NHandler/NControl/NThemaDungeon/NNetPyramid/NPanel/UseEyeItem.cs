/*
 * Requests use of one eye item, fixed at construction, for the current dungeon mode. The mode
 * comes from the user's ThemaDungeon.ModeIndex rather than the panel.
 */
using System;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NPanel
{
	public class UseEyeItem : NBase.NObject.IHandler
	{
		/// <summary>
		/// Table entry of the eye item this button uses; its Index is the number sent with the
		/// request.
		/// </summary>
		private Logic.NTable.NFlyweight.NThemaDungeon.NNetPyramid.EyeItem.Flyweight flyweight ;
		public UseEyeItem( Logic.NTable.NFlyweight.NThemaDungeon.NNetPyramid.EyeItem.Flyweight flyweight )
		{
			this.flyweight = flyweight ;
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
			int modeIndex = Logic.Static.Entity.User.ThemaDungeon.ModeIndex ;
			int eyeIndex = flyweight.Index.Value;
			Logic.NPerform.NGame.NThemaDungeon.NNetPyramid.QA_UseEyeItem.Send(modeIndex,eyeIndex);
		}

	}
}
