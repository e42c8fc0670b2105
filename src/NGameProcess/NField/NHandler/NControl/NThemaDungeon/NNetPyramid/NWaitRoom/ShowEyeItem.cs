/*
 * Opens the eye item popup from the wait room. It takes the net pyramid entry and the mode from
 * the user's ThemaDungeon state, not from the on-screen field objects.
 */
using Logic.NFeature.NProperty;
using NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid;
using Swift.Infra;


namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NWaitRoom
{
	public class ShowEyeItem : NBase.NObject.IHandler
	{
		public ShowEyeItem( )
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
			
			// Both flyweights must be set before Open; the asserts check the dungeon entry first
			// and then its net pyramid part.
			Trace.Assert(false == (null == themaDungeon.Flyweight));
			Trace.Assert(false == (null == themaDungeon.Flyweight.NetPyramid));
			
			NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid.EyeItemPopup.Open( themaDungeon.Flyweight.NetPyramid.Flyweight
			                                                                         , themaDungeon.ModeIndex );
		}
	}
}
