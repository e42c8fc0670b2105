using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl
{
	/// <summary>
	/// The up direction: a skill bound to it, else the portal the player stands in; held, it
	/// climbs the rope the player holds (a rope is grabbed by the player's trigger while up is
	/// held).
	/// </summary>
	class Up : NBase.NObject.IHandler
	{
		public Up()
		{
		}

		public void OnDown()
		{
			NGameProcess.NField.NFunction.NUI.MainInterface.UpdateDirectionControlTick();

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			field.Toggle.Up = true;
			// The rope trigger that the landings hide shows again while up or jump is pressed.
			field.PC.Resource.transform.FindChild("VerticalUp").gameObject.SetActive(true);
			Logic.NPerform.NGame.NUser.CN_KeyDown.Send(Logic.NPerform.NGame.NUser.CN_KeyDown.EType.Up, true);

			Common.ReleaseAuto();

			if (false == Common.CheckButtonLockAndExtraSkill(Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.EButtonType.Up, NGameObject.NObject.NField.Control.ControlType.Move))
			{
				return;
			}
			bool isPushed;
			if (Common.StartSkillFromButton(Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.EButtonType.Up, out isPushed))
			{
				return;
			}

			NGameObject.NObject.NField.Agent agent = field.PC;
			if (agent.ActionNew.Stock.Jump.IsJumping || agent.ActionNew.BaseType == Logic.NConfig.Static.Action.Property.BaseType.ByMap)
			{
				return;
			}
			Logic.NTable.NFlyweight.NWorld.Warp.Flyweight warp = NFunction.Portal.SearchWarp(agent);
			if (null == warp)
			{
				return;
			}
			bool portalHide;
			NFunction.Portal.PortalCondition condition = NFunction.Portal.GetPortalCondition(warp, out portalHide);
			if (NFunction.Portal.PortalCondition.Close_Level == condition)
			{
				ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight message = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("AutoMove_BadLevelCondition");
				ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("AutoMove_BadLevelCondition");
				SystemMessage.Notify(string.Format(language.Msg.Value, warp.ToPlace.Flyweight.World.RequiredLevel), message.MessageType.Flyweight);
				return;
			}
			if (NFunction.Portal.PortalCondition.Close_Quest == condition)
			{
				SystemMessage.Notify("FieldMap_ImpossibleMove");
				return;
			}

			// Control stays locked until the world changes, or the refusal unlocks it.
			field.Control.SetWarpLock();
			Logic.NPerform.NGame.NWorld.CQ_Warp.Send((int)agent.ActionNew.Walker.Relative.x, agent.ActionNew.LookDirection, (ushort)warp.Index.Value);
		}

		public void OnLongDown() { }

		/// <summary>
		/// On a rope, held up climbs it.
		/// </summary>
		public void OnHover()
		{
			Common.Climb(true);
		}

		public void OnUp()
		{
			NGameObject.NObject.Static.Instance.Field.Toggle.Up = false;
			Logic.NPerform.NGame.NUser.CN_KeyDown.Send(Logic.NPerform.NGame.NUser.CN_KeyDown.EType.Up, false);

			Common.StopClimb(true);
		}
	}
}
