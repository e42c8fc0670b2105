/*
 * Stores the focused quest task flyweight for the quest menu and exposes the menu control through
 * a typed cast of GetControl.
 */
using Task = Logic.NTable.NFlyweight.NQuest.Task;
using Logic.NConfig;
using Swift.Infra;
using NGameObject.NObject.NField.NControl;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class QuestMenu : AObjectControl
		{
			public NGameObject.NControl.QuestMenu Control {
                get {
                    return this.GetControl() as NGameObject.NControl.QuestMenu;
                }
            }

            public Task.BinaryFlyweight FocusTask { get; set; }
		}
	}
}
