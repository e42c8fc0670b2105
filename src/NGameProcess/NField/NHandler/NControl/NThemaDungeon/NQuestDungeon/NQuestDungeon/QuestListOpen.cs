/*
 * Opens the combined duty popup on its quest dungeon task, with event type None, when the quest
 * list button is released.
 */
using Logic;
using Logic.NFeature;
using Logic.NFeature.NProperty;
using Logic.NTable;
using Logic.NTable.NFlyweight;
using Logic.NTable.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NGuild;
using Swift;
using Swift.Infra;
using NGameProcess.NField.NFunction;
using NGameObject.NObject;		
using NGameObject.NControl;

namespace NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NQuestDungeon
{
	public class QuestListOpen : NBase.NObject.IHandler
	{

        public QuestListOpen()
        {
        }

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{			
			// Open returns false when it fails, and the handler then returns; success also ends
			// the method.
			if (false == NGameProcess.NField.NFunction.CombinedDuty.Open(CombinedDutyPopup.TaskType.QuestDungeonDuty, CombinedDutyPopup.EEventType.None)) 
                return ;
		}
	}
}
