namespace NGameProcess.NField.NHandler.NSwift
{
	using SkillFlyweight = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight;

	/// <summary>
	/// Skill events in the field. The logic has already changed the skill deck and the quick
	/// slots; the field starts the player's cool times, draws the main interface's skill slots and
	/// the skill menu anew, and puts away a skill the server refused.
	/// </summary>
	class GameSkill : Logic.NEvent.IGameSkill
	{
		public GameSkill()
		{
		}

		/// <summary>
		/// The player's skill was taken: its cool time starts, or waits for the skill's effect to
		/// end when the skill keeps it.
		/// </summary>
		public void OnUseSkill(Logic.NFeature.IAgent agent, ushort skillIndex)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || agent != Logic.Static.Entity.User)
				return;

			SkillFlyweight flyweight = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchIndex(skillIndex);
			if (null == flyweight || flyweight.Active.Null || 0 >= flyweight.Active.Cooltime.IndividualTimeLength)
				return;

			if (flyweight.Active.UseKeepCooltime)
			{
				field.SkillCoolTime.InsertKeepSkill(flyweight);
				return;
			}
			int start = System.Environment.TickCount;
			field.SkillCoolTime.Regist(flyweight.Index, new NGameObject.NObject.NField.CoolTime.Info(start, start + flyweight.Active.Cooltime.IndividualTimeLength));
		}

		/// <summary>
		/// The slot shows the skill in the main interface and in the skill menu's regist slots; the
		/// attack slot of a set shows the skill's icon button instead of the attack button.
		/// </summary>
		public void OnChangeQuickSlot(byte slotIndex, SkillFlyweight skillFlyweight)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field)
				return;

			var clientFlyweight = skillFlyweight.pair as ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight;
			if (null != field.MainInterface && null != field.MainInterface.Control)
			{
				var container = field.MainInterface.Control.ControlContainer;
				NGameObject.NControl.NMainInterface.SkillSlot slot;
				if (container.SkillTree.TryGetValue(slotIndex, out slot) && null != clientFlyweight)
					slot.SetIcon(clientFlyweight.FieldIcon);
				if (9 == slotIndex % 10)
					container.SetOnAttackButton();
			}

			if (null != field.SkillMenu && null != field.SkillMenu.Control && slotIndex < field.SkillMenu.Control.RegistSlots.Count)
			{
				var registSlot = field.SkillMenu.Control.RegistSlots[slotIndex];
				registSlot.Flyweight = skillFlyweight;
				registSlot.Icon.spriteName = (null != clientFlyweight) ? clientFlyweight.SkillMenuIcon : "blank64";
				registSlot.SetPlusIcon(false);
			}
		}

		/// <summary>
		/// A skill was learned: the skill menu shows it.
		/// </summary>
		public void OnBuy(SkillFlyweight current)
		{
			RefreshSkillMenu(current);
		}

		/// <summary>
		/// A skill went up a level: the quick slots holding it take the new level, and the skill
		/// menu shows it.
		/// </summary>
		public void OnUpgrade(SkillFlyweight prev, SkillFlyweight current)
		{
			var quickSlot = Logic.Static.Entity.User.QuickSlot.SkillTree;
			foreach (byte slotIndex in new System.Collections.Generic.List<byte>(quickSlot.Keys))
			{
				if (quickSlot[slotIndex] == prev)
				{
					quickSlot[slotIndex] = current;
					OnChangeQuickSlot(slotIndex, current);
				}
			}
			RefreshSkillMenu(current);
		}

		/// <summary>
		/// The server refused the skill: what the player already played of it is put away, and
		/// its cool time is cancelled. The refusal's message is shown by the ack itself.
		/// </summary>
		public void OnUseSkillFail(ushort skillIndex, Logic.NProtocol.Code.Ack ack)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field)
				return;

			NFunction.SkillPreProcess.ClearResult();
			NFunction.SkillPreProcess.CloseSkill();
			field.Control.ReleaseLock();
			field.SkillCoolTime.Cancel(skillIndex);
		}

		/// <summary>
		/// The skill points were given back: the menu shows the skills unlearned, the reset popup
		/// is put away.
		/// </summary>
		public void OnReset()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field)
				return;

			if (null != field.SkillPopup)
			{
				NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.SkillPopup>.Unload(field.SkillPopup);
				field.SkillPopup = null;
			}
			RefreshSkillMenu(null);
		}

		/// <summary>
		/// The player's base skill made it unbeatable until immortalEndTick where it stands: the
		/// player's collisions are held off over that time, with the blink.
		/// </summary>
		public void OnUseImmortal(SkillFlyweight skillFlyweight, ushort terrainIndex, int terrainOffset, bool direction, ulong immortalEndTick)
		{
			var unbeatable = Logic.Static.Entity.User.Property.Action.UnbeatableCollide;
			unbeatable.StartTick = Logic.Static.Entity.ServerTick;
			unbeatable.EndTick = immortalEndTick;
			unbeatable.Tweenkle = true;
		}

		/// <summary>
		/// Another agent aims its skill: its aim turns to the angle.
		/// </summary>
		public void OnAim(Logic.NFeature.IAgent agent, ulong tick, ushort skillIndex, int angle)
		{
			NGameObject.NObject.NField.Agent fieldAgent = agent.Pair as NGameObject.NObject.NField.Agent;
			SkillFlyweight flyweight = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchIndex(skillIndex);
			if (null == fieldAgent || null == flyweight)
				return;

			if (false == fieldAgent.SkillAim.IsActive(skillIndex))
				fieldAgent.SkillAim.Open(flyweight);
			fieldAgent.SkillAim.SetAngle(tick, flyweight, angle);
		}

		/// <summary>
		/// The master called its servant back: the servant stands beside it again.
		/// </summary>
		public void OnComebackMir(Logic.NFeature.IAgent masterAgent, Logic.NFeature.IAgent servantAgent)
		{
			NGameObject.NObject.NField.Agent master = masterAgent.Pair as NGameObject.NObject.NField.Agent;
			NGameObject.NObject.NField.Agent servant = servantAgent.Pair as NGameObject.NObject.NField.Agent;
			if (null != master && null != servant)
				servant.BaseServant.Reset(master, servant);
		}

		/// <summary>
		/// An open skill menu draws its tab anew and keeps the skill selected.
		/// </summary>
		private static void RefreshSkillMenu(SkillFlyweight selected)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.SkillMenu || null == field.SkillMenu.Control)
				return;

			var control = field.SkillMenu.Control;
			NFunction.Skill.ChangeTab(control.IconPanel.Layer, NHandler.NControl.NSkillMenu.TouchTab.Type.Skill, null);
			if (null == selected)
				return;
			foreach (NGameObject.NControl.NSkill.SkillIcon icon in control.IconPanel.IconList)
			{
				if (icon.gameObject.activeSelf && null != icon.Flyweight && icon.Flyweight.Logic.rootFlyweight == selected.rootFlyweight)
				{
					NFunction.Skill.FocusIcon(icon);
					break;
				}
			}
		}
	}
}
