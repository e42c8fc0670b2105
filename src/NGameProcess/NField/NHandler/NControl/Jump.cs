namespace NGameProcess.NField.NHandler.NControl
{
	/// <summary>
	/// The jump button: a skill bound to it (with a held direction or alone), else a jump from
	/// the ground at the battler's rise speed and height, moving on if the player runs; with
	/// down held on a cell that allows it, the down jump through it. Held in the air it lets the
	/// player's trigger grab a rope.
	/// </summary>
	class Jump : NBase.NObject.IHandler
	{
		public Jump()
		{
		}

		public void OnDown()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			field.Toggle.Jump = true;
			// The rope trigger that the landings hide shows again while up or jump is pressed.
			field.PC.Resource.transform.FindChild("VerticalUp").gameObject.SetActive(true);

			Common.ReleaseAuto();

			if (false == Common.CheckButtonLockAndExtraSkill(Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.EButtonType.Jump, NGameObject.NObject.NField.Control.ControlType.Move))
			{
				return;
			}
			if (field.QuestNavigation.IsPlaying)
			{
				return;
			}
			bool isPushed;
			if (Common.StartSkillFromButton(Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.EButtonType.Jump, out isPushed))
			{
				return;
			}

			NGameObject.NObject.NField.Agent agent = field.PC;
			// A jump starts from the ground only: not in the air, on a rope or on a chair.
			if (agent.ActionNew.Stock.Jump.IsJumping || agent.ActionNew.IsRide
				|| agent.ActionNew.BaseType == Logic.NConfig.Static.Action.Property.BaseType.ByMap)
			{
				return;
			}

			var result = Logic.Static.Entity.User.Property.Battler.Result;
			int x = (int)agent.ActionNew.Walker.Relative.x;
			bool right = agent.ActionNew.LookDirection;
			if (field.Toggle.Down && NFunction.Action.CanDownJump(agent))
			{
				NFunction.Action.SetRiseWithDownJump(agent, result.RiseSpeed, result.JumpHeight, result.FallSpeed);
				Logic.NPerform.NGame.NWorld.CN_DownJump.Send(x, right, agent.ActionNew.LastUpdateTick);
				return;
			}

			NFunction.Action.SetRise(agent, result.RiseSpeed, result.JumpHeight, result.FallSpeed);
			if (agent.ActionNew.BaseType == Logic.NConfig.Static.Action.Property.BaseType.ByMove)
			{
				Logic.NPerform.NGame.NWorld.CN_JumpInLandWithMove.Send(x, agent.ActionNew.BaseDirection, agent.ActionNew.LastUpdateTick);
			}
			else
			{
				Logic.NPerform.NGame.NWorld.CN_JumpInLand.Send(x, right, agent.ActionNew.LastUpdateTick);
			}
		}

		public void OnLongDown() { }

		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NObject.Static.Instance.Field.Toggle.Jump = false;
		}
	}
}
