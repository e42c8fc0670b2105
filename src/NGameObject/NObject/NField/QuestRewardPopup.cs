/*
 * Stores the quest task whose reward is shown and exposes the quest reward popup control.
 */
using Task = Logic.NTable.NFlyweight.NQuest.Task;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class QuestRewardPopup : AObjectControl
		{

            public Task.BinaryFlyweight RewardTask { get; set; }

			public NGameObject.NControl.QuestRewardPopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.QuestRewardPopup;
                }
            }
		}
	}
}
