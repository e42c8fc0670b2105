using UnityEngine;

namespace NGameProcess.NField.NHandler.NSwift
{
	using FieldAgent = NGameObject.NObject.NField.Agent;
	using EffectFlyweight = ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight;

	/// <summary>
	/// Combat results in the field. The logic has already taken the new health, mana, experience,
	/// level and buffs; the field shows them: the hit effects and damage numbers over the agents,
	/// the monsters' health bars, the player's gauges, the experience gained, the level up, the
	/// buffs on the agents and the buff panel, and the effects of the skills.
	/// </summary>
	class GameResult : Logic.NEvent.IGameResult
	{
		/// <summary>
		/// Height of a damage number above its agent's feet, and of a monster's health bar.
		/// </summary>
		private const float DAMAGE_OFFSET_Y = 100f;
		private const float HPBAR_OFFSET_Y = 90f;

		// The damage skins' animation tags by AttackDamage status.
		private static readonly string[] statusTags = { "Normal", "Block", "Dodge", "Critical" };

		public GameResult()
		{
		}

		#region Damage

		public void OnAttackDamage(Logic.NFeature.User attacker, Logic.NFeature.IAgent defender, ulong tick, byte status, long health64, int mana, int damage, uint markerHandle, int effect, byte hitOffset, int splitOffset, bool fromSkill)
		{
			ShowDamage(attacker, defender, tick, status, health64, damage, effect, splitOffset);
		}

		/// <summary>
		/// The player was hit: its health gauge follows.
		/// </summary>
		public void OnAttackDamage(Logic.NFeature.IAgent attacker, Logic.NFeature.User defender, ulong tick, byte status, long health64, int mana, int damage, uint markerHandle, int effect, int splitOffset, bool fromSkill)
		{
			ShowDamage(attacker, defender, tick, status, health64, damage, effect, splitOffset);
			UpdatePlayerGauge();
		}

		public void OnAttackDamage(Logic.NFeature.IAgent attacker, Logic.NFeature.IAgent defender, ulong tick, byte status, long health64, int mana, int damage, uint markerHandle, int effect, byte hitOffset, int splitOffset, bool fromSkill)
		{
			ShowDamage(attacker, defender, tick, status, health64, damage, effect, splitOffset);
		}

		/// <summary>
		/// The hit effect on the defender, its damage number (a user's by the character's damage
		/// animations, any other's by the monster's) and a monster's health bar.
		/// </summary>
		private static void ShowDamage(Logic.NFeature.IAgent attacker, Logic.NFeature.IAgent defender, ulong tick, byte status, long health64, int damage, int effect, int splitOffset)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			FieldAgent defenderAgent = defender.Pair as FieldAgent;
			FieldAgent attackerAgent = attacker.Pair as FieldAgent;
			if (null == field || null == defenderAgent)
				return;

			EffectFlyweight hitEffect = SearchEffect(effect);
			if (null != hitEffect && null != attackerAgent)
			{
				if (1 < splitOffset)
					NFunction.EffectNew.SplitHitAgentLoad(tick, hitEffect, defenderAgent, attackerAgent, attackerAgent.ActionNew.LookDirection, splitOffset);
				else
					NFunction.EffectNew.HitAgentLoad(tick, hitEffect, defenderAgent, attackerAgent, attackerAgent.ActionNew.LookDirection);
			}

			NDamage.NXml.DamagedActor damaged = (Logic.NFeature.NAgent.Type.User == defender.Type)
				? field.DamageFont2.AnimationPackage.PcDamageInfo
				: field.DamageFont2.AnimationPackage.MonsterDamageInfo;
			NDamage.NXml.Animation animation;
			string tag = (status < statusTags.Length) ? statusTags[status] : statusTags[0];
			if (damaged.DicAnimation.TryGetValue(tag, out animation))
			{
				NFunction.DamageFont2.Display(status, DamageSkin(attacker), animation, Logic.NFeature.NResult.AttackDamage.Critical == status, damage,
					defender, attacker, defenderAgent.gameObject, new Vector3(0f, DAMAGE_OFFSET_Y, 0f), tick, 1f, false, defenderAgent.gameObject.layer);
			}

			if (Logic.NFeature.NAgent.Type.Monster == defender.Type)
				UpdateHPBar(defenderAgent, health64);
		}

		/// <summary>
		/// The skin of the attacking user's damage numbers; a monster's numbers and those of a
		/// user without a skin item take the table's first skin, the plain one.
		/// </summary>
		private static ClientLogic.Table.NFlyweight.NItem.DamageSkin.Flyweight DamageSkin(Logic.NFeature.IAgent attacker)
		{
			if (null != attacker.Property.Suit && null != attacker.Property.Suit.DamageSkin)
				return attacker.Property.Suit.DamageSkin;

			foreach (Swift.Infra.NFlyweight.AFlyweight skin in ClientLogic.Table.NFlyweight.NItem.DamageSkin.Static.Instance.Container)
				return skin as ClientLogic.Table.NFlyweight.NItem.DamageSkin.Flyweight;
			return null;
		}

		/// <summary>
		/// A monster shows its health bar from its first hit on.
		/// </summary>
		private static void UpdateHPBar(FieldAgent agent, long health64)
		{
			long maxHealth = agent.LogicAgent.Property.Battler.Result.MaxHealth64;
			if (null == agent.HPBar)
				agent.HPBar = new NGameObject.NObject.NField.NHud.HPBar(agent, HPBAR_OFFSET_Y);
			agent.HPBar.Active();
			agent.HPBar.Value = (0 < maxHealth) ? Mathf.Clamp01((float)health64 / maxHealth) : 0f;
		}

		private static void UpdatePlayerGauge()
		{
			Logic.NFeature.User user = Logic.Static.Entity.User;
			NFunction.NUI.MainInterface.SetHP((uint)user.Property.Actor.Health64, (uint)user.Property.Battler.Result.MaxHealth64, true);
			NFunction.NUI.MainInterface.SetMP((uint)user.Property.Actor.Mana, (uint)user.Property.Battler.Result.MaxMana, true);
		}

		private static EffectFlyweight SearchEffect(int index)
		{
			if (0 >= index)
				return null;
			return ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex(index);
		}

		#endregion

		#region Resource

		/// <summary>
		/// The player recovered (or spent) health and mana: the gauges follow, the recovery effect
		/// plays on it.
		/// </summary>
		public void OnResource(long currentHealth64, int currentMana, int effect, ushort callerIndex, byte type, long health64, int mana, ulong remainTick, ulong startTick = 0)
		{
			UpdatePlayerGauge();
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			EffectFlyweight flyweight = SearchEffect(effect);
			if (null != field && null != field.PC && null != flyweight)
				NFunction.EffectNew.NormalAgentLoad(Logic.Static.Entity.ServerTick, flyweight, field.PC, field.PC.ActionNew.LookDirection);
		}

		public void OnResource(Logic.NFeature.IAgent agent, long currentHealth64, int currentMana, int effect, ushort callerIndex, byte type, long health64, int mana)
		{
			FieldAgent fieldAgent = agent.Pair as FieldAgent;
			if (null == fieldAgent)
				return;

			EffectFlyweight flyweight = SearchEffect(effect);
			if (null != flyweight)
				NFunction.EffectNew.NormalAgentLoad(Logic.Static.Entity.ServerTick, flyweight, fieldAgent, fieldAgent.ActionNew.LookDirection);
			if (Logic.NFeature.NAgent.Type.Monster == agent.Type && null != fieldAgent.HPBar)
				UpdateHPBar(fieldAgent, currentHealth64);
		}

		#endregion

		#region Experience and level

		/// <summary>
		/// The experience gained rises over the player; the experience bar follows the player's
		/// experience on the next frame.
		/// </summary>
		public void OnExperience(int addExperience, long totalExperience)
		{
			AnnounceExperience(addExperience, false);
		}

		public void OnExperience(int PartyExperience, int NormalExperience, long totalExperience)
		{
			AnnounceExperience(PartyExperience, true);
		}

		private static void AnnounceExperience(int experience, bool party)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.PC || 0 >= experience)
				return;

			NGameObject.NObject.NField.NAnnounceFontManager.AnnounceFont font = NFunction.AnnounceFont.Create(field.PC);
			if (null == font)
				return;
			if (party)
				NFunction.AnnounceFont.SetPartyExpType(font, experience);
			else
				NFunction.AnnounceFont.SetExpType(font, experience);
		}

		/// <summary>
		/// The player's level changed: the main interface shows the new level, the combat value
		/// and the level cap of the monsters' name tags follow, and the quests it opens are
		/// looked for again.
		/// </summary>
		public void OnChangeLevel(ushort prev, ushort after)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field)
				return;

			NFunction.NUI.MainInterface.UpdateExpBarSize();
			UpdatePlayerGauge();
			NFunction.Combat.UpdateCombat(false, true);
			NFunction.Agent.UpdateLevelCap();
			NFunction.Quest.SetRefreshFlags();
		}

		public void OnChangeLevel(Logic.NFeature.IAgent agent, ushort level)
		{
			if (null != agent.Property.Battler)
				agent.Property.Battler.Level = level;
		}

		#endregion

		#region Effects

		public void OnEffectNoTarget(ulong tick, int index, uint markerHandle, Logic.NFeature.NResult.Target fromTarget, uint sourceHandle, bool fromSkill)
		{
			EffectFlyweight flyweight = SearchEffect(index);
			FieldAgent source = SearchFieldAgent(sourceHandle);
			if (null == flyweight || null == source)
				return;
			NFunction.EffectNew.NormalAgentLoad(tick, flyweight, source, fromTarget.AttackerDirection);
		}

		/// <summary>
		/// The effect flies from the first agent of fromTarget to each agent of toTarget in
		/// timeLength.
		/// </summary>
		public void OnEffectToTarget(ulong tick, uint timeLength, int index, uint markerHandle, uint toTargetMarkerHandle, Logic.NFeature.NResult.Target fromTarget, Logic.NFeature.NResult.Target toTarget, bool fromSkill)
		{
			EffectFlyweight flyweight = SearchEffect(index);
			if (null == flyweight || 0 == fromTarget.AgentList.Count)
				return;
			Logic.NFeature.NResult.Target.AgentInfo from = fromTarget.AgentList[0];
			FieldAgent source = from.agent.Pair as FieldAgent;
			if (null == source)
				return;

			foreach (Logic.NFeature.NResult.Target.AgentInfo to in toTarget.AgentList)
			{
				NFunction.EffectNew.BulletLoad(tick, flyweight, source, fromTarget.AttackerDirection, from, to, toTarget.FrontMaxWidth, timeLength,
					new Vector2(source.transform.position.x, source.transform.position.y), markerHandle, toTarget.Vertical.use, toTarget.Vertical.up);
			}
		}

		public void OnReviveReserve(int effect)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			EffectFlyweight flyweight = SearchEffect(effect);
			if (null != field && null != field.PC && null != flyweight)
				NFunction.EffectNew.NormalAgentLoad(Logic.Static.Entity.ServerTick, flyweight, field.PC, field.PC.ActionNew.LookDirection, true);
		}

		public void OnReviveReserve(Logic.NFeature.IAgent agent, int effect)
		{
			FieldAgent fieldAgent = agent.Pair as FieldAgent;
			EffectFlyweight flyweight = SearchEffect(effect);
			if (null != fieldAgent && null != flyweight)
				NFunction.EffectNew.NormalAgentLoad(Logic.Static.Entity.ServerTick, flyweight, fieldAgent, fieldAgent.ActionNew.LookDirection, true);
		}

		/// <summary>
		/// The shot's effects of that marker stop where they are.
		/// </summary>
		public void OnRemoveShotEffect(ulong tick, int effect, uint markerHandle, uint sourceHandle)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field)
				field.RemoveShotEffect.Capture(tick, effect, markerHandle);
		}

		public void OnEffectFlash(Logic.NFeature.IAgent agent, ulong tick, int effect, int fromX, int fromY, int toX, int toY, int factorPercent, uint markerHandle)
		{
			FieldAgent fieldAgent = agent.Pair as FieldAgent;
			EffectFlyweight flyweight = SearchEffect(effect);
			if (null != fieldAgent && null != flyweight)
				NFunction.EffectNew.FlashLoad(flyweight, fieldAgent, tick, fromX, fromY, toX, toY, factorPercent);
		}

		public void OnEffectWaveShot(Logic.NFeature.IAgent agent, ulong tick, int effect, uint timeLength, uint markerHandle, int fromX, int fromY, int toX, int toY, bool direction, bool vertical, bool Return)
		{
			FieldAgent fieldAgent = agent.Pair as FieldAgent;
			EffectFlyweight flyweight = SearchEffect(effect);
			if (null != fieldAgent && null != flyweight)
				NFunction.EffectNew.CurvedBulletLoad(tick, flyweight, fieldAgent, new Vector3(fromX, fromY, 0f), new Vector3(toX, toY, 0f), timeLength, markerHandle, direction, vertical, Return);
		}

		/// <summary>
		/// A developer's report of a boss's wave shot: it goes to the log.
		/// </summary>
		public void OnDebugWaveShot(Logic.NProtocol.NState.NRun.NResult.SN_DebugWaveShot.Data data)
		{
			Debug.Log("DebugWaveShot : " + data);
		}

		public void OnComboCount(int prevCount, int currentCount)
		{
			NFunction.Combo.UpdateCombo(currentCount);
		}

		/// <summary>
		/// The liberation key may have been gained: the skill menu shows the skills anew.
		/// </summary>
		public void OnCheckLiberaionKey()
		{
			RefreshSkillMenu();
		}

		/// <summary>
		/// A magic debris goes over to the agent it was sent to.
		/// </summary>
		public void OnMagicDebrisMove(ulong tick, uint timeLength, Logic.NFeature.IAgent fromAgent, Logic.NFeature.IAgent targetAgent)
		{
			FieldAgent from = fromAgent.Pair as FieldAgent;
			FieldAgent to = targetAgent.Pair as FieldAgent;
			if (null == from || null == to)
				return;

			from.transform.position = to.transform.position;
		}

		#endregion

		#region Buffs

		public void OnBuffEnter(Logic.NFeature.NResult.Buff buff)
		{
			OnBuffEnter(Logic.Static.Entity.User, buff);
		}

		/// <summary>
		/// The agent's buff takes its place among the agent's buffs (by its sort: a buff, a cash
		/// buff or a debuff); the player's buff button and panel count it.
		/// </summary>
		public void OnBuffEnter(Logic.NFeature.IAgent agent, Logic.NFeature.NResult.Buff buff)
		{
			FieldAgent fieldAgent = agent.Pair as FieldAgent;
			if (null == fieldAgent || fieldAgent.BuffManager.Tree.ContainsKey(buff.Handle))
				return;

			NGameObject.NObject.NField.NAgent.BuffManager.Buff fieldBuff = new NGameObject.NObject.NField.NAgent.BuffManager.Buff();
			fieldBuff.LogicBuff = buff;
			buff.Pair = fieldBuff;
			fieldAgent.BuffManager.Tree.Add(buff.Handle, fieldBuff);
			NFunction.NStrategy.NBuff.IStrategy sort = fieldBuff.Flyweight.Sort as NFunction.NStrategy.NBuff.IStrategy;
			if (null != sort)
				sort.Add(fieldAgent.BuffManager, fieldBuff);

			if (agent == Logic.Static.Entity.User)
				RefreshBuffUI();
		}

		public void OnBuffLeave(Logic.NFeature.NResult.Buff buff, bool temptationBuff = false)
		{
			OnBuffLeave(Logic.Static.Entity.User, buff);
		}

		public void OnBuffLeave(Logic.NFeature.IAgent agent, Logic.NFeature.NResult.Buff buff)
		{
			FieldAgent fieldAgent = agent.Pair as FieldAgent;
			NGameObject.NObject.NField.NAgent.BuffManager.Buff fieldBuff;
			if (null == fieldAgent || false == fieldAgent.BuffManager.Tree.TryGetValue(buff.Handle, out fieldBuff))
				return;

			fieldAgent.BuffManager.Tree.Remove(buff.Handle);
			NFunction.NStrategy.NBuff.IStrategy sort = fieldBuff.Flyweight.Sort as NFunction.NStrategy.NBuff.IStrategy;
			if (null != sort)
				sort.Remove(fieldAgent.BuffManager, fieldBuff);

			if (agent == Logic.Static.Entity.User)
				RefreshBuffUI();
		}

		public void OnBuffAttackCounterChanged(Logic.NFeature.NResult.Buff buff, int count)
		{
			RefreshBuffUI();
		}

		private static void RefreshBuffUI()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.PC)
				return;

			NFunction.NUI.MainInterface.UpdateBuffButton();
			if (NFunction.NUI.NMainInterface.BuffPanel.IsActivePanel())
				NFunction.NUI.NMainInterface.BuffPanel.UpdateSlotAll();
		}

		#endregion

		private static FieldAgent SearchFieldAgent(uint handle)
		{
			Logic.NFeature.IAgent agent = (handle == Logic.Static.Entity.User.Handle) ? Logic.Static.Entity.User : Logic.NFeature.NAgent.Static.Container.Search(handle);
			return (null == agent) ? null : agent.Pair as FieldAgent;
		}

		private static void RefreshSkillMenu()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.SkillMenu || null == field.SkillMenu.Control)
				return;
			NFunction.Skill.ChangeTab(field.SkillMenu.Control.IconPanel.Layer, NHandler.NControl.NSkillMenu.TouchTab.Type.Skill, null);
		}
	}
}
