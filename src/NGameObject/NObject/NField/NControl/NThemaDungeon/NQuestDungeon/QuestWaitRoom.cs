/*
 * Wraps the quest dungeon wait room control and stores room settings: a private flag, the master
 * character number, the user count and auto hunt; Control casts the inherited control with as.
 */
using NGameObject.NControl;
using NGameObject.NControl.NThemaDungeon.NQuestDungeon;

namespace NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon
{
	public class QuestWaitRoom : AObjectControl
	{
		public QuestWaitRoom() 
		{
		}

		public NGameObject.NControl.NThemaDungeon.NQuestDungeon.QuestWaitRoom Control
		{
			get
			{
				return this.GetControl() as NGameObject.NControl.NThemaDungeon.NQuestDungeon.QuestWaitRoom;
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
