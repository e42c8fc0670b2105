/*
 * Exposes the auto-move popup's control and holds the quest task it concerns, which callers set
 * through QuestTask.
 */
using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;
using BinaryFlyweight = Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight;

namespace NGameObject.NObject.NField.NControl
{

	public class AutoMovePopup : AObjectControl
	{
		public NGameObject.NControl.AutoMovePopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.AutoMovePopup;
			}
		}

		public BinaryFlyweight QuestTask { get; set; }


	}
}
