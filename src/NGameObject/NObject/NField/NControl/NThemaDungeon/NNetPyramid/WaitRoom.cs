/*
 * Wraps the net pyramid wait room control and stores room settings: a private flag, the master
 * character number, the user count and auto hunt; Control casts the inherited control.
 */
using NGameObject.NControl;
using NGameObject.NControl.NThemaDungeon.NNetPyramid;

namespace NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid
{
	public class WaitRoom : AObjectControl
	{
		public WaitRoom() 
		{
		}

		public NGameObject.NControl.NThemaDungeon.NNetPyramid.WaitRoom Control
		{
			get
			{
				return this.GetControl() as NGameObject.NControl.NThemaDungeon.NNetPyramid.WaitRoom;
			}
		}
		
		public bool IsPrivateRoom
		{
			get;
			set;
		}
		
		public ulong MasterCharNo
		{
			get;
			set;
		}
		
		public int UserCount
		{
			get;
			set;
		}
		
		public bool AutoHunt
		{
			get;
			set;
		}
	}
}
