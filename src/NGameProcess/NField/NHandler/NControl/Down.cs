namespace NGameProcess.NField.NHandler.NControl
{
	/// <summary>
	/// The down direction: a skill bound to it; held, it climbs down the rope the player holds
	/// (with jump it is the down jump, see Jump).
	/// </summary>
	class Down : NBase.NObject.IHandler
	{
		public Down()
		{
		}

		public void OnDown()
		{
			NGameProcess.NField.NFunction.NUI.MainInterface.UpdateDirectionControlTick();

			NGameObject.NObject.Static.Instance.Field.Toggle.Down = true;
			// The foot's rope trigger that leaving a rope hides shows again while down is pressed.
			NGameObject.NObject.Static.Instance.Field.PC.Resource.transform.FindChild("VerticalDown").gameObject.SetActive(true);
			Logic.NPerform.NGame.NUser.CN_KeyDown.Send(Logic.NPerform.NGame.NUser.CN_KeyDown.EType.Down, true);

			Common.ReleaseAuto();

			if (false == Common.CheckButtonLockAndExtraSkill(Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.EButtonType.Down, NGameObject.NObject.NField.Control.ControlType.Move))
			{
				return;
			}
			bool isPushed;
			Common.StartSkillFromButton(Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.EButtonType.Down, out isPushed);
		}

		public void OnLongDown() { }

		public void OnHover()
		{
			Common.Climb(false);
		}

		public void OnUp()
		{
			NGameObject.NObject.Static.Instance.Field.Toggle.Down = false;
			Logic.NPerform.NGame.NUser.CN_KeyDown.Send(Logic.NPerform.NGame.NUser.CN_KeyDown.EType.Down, false);

			Common.StopClimb(false);
		}
	}
}
