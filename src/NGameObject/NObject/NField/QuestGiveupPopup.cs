/*
 * Stores the quest task flyweight for the quest give-up popup and exposes its control through a
 * typed cast.
 */
using Task = Logic.NTable.NFlyweight.NQuest.Task;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class QuestGiveupPopup : AObjectControl
		{
			public NGameObject.NControl.QuestGiveupPopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.QuestGiveupPopup;
                }
            }

            public Task.BinaryFlyweight Flyweight { get; set; }
		}
	}
}
