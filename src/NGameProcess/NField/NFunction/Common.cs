using System.Collections.Generic;

namespace NGameProcess.NField.NFunction
{
	/// <summary>
	/// Helpers the field's functions share: money text, and the items with a usage period.
	/// </summary>
	public static class Common
	{
		/// <summary>
		/// 1234567 is shown as "1,234,567".
		/// </summary>
		public static string FormatMoneyType(ulong money)
		{
			return money.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The same for a number that may carry a colour tag before it: "[777777]12345" gives
		/// "[777777]12,345". Text without digits at its end is returned as it is.
		/// </summary>
		public static string FormatMoneyType(string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;

			int start = text.Length;
			while (0 < start && char.IsDigit(text[start - 1]))
				--start;
			ulong money;
			if (start == text.Length || false == ulong.TryParse(text.Substring(start), out money))
				return text;

			return text.Substring(0, start) + FormatMoneyType(money);
		}

		// The bag's items of the kind that are still usable.
		private static IEnumerable<Logic.NFeature.Item> UsableItems(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
		{
			if (null == flyweight)
				yield break;

			foreach (Logic.NFeature.Item item in Logic.Static.Entity.User.Bag.ItemTree.Values)
			{
				if (item.Base.Flyweight != flyweight)
					continue;
				if (null != item.Period && item.Period.IsExpire)
					continue;
				yield return item;
			}
		}

		/// <summary>
		/// How many of the kind the bag holds, expired ones left out.
		/// </summary>
		public static int GetPeriodItemStackCount(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
		{
			int count = 0;
			foreach (Logic.NFeature.Item item in UsableItems(flyweight))
				count += Logic.NFeature.Item.GetStackCount(item);
			return count;
		}

		/// <summary>
		/// The item of the kind to use first: the one whose period ends soonest, items without an
		/// end last. Null when none is usable.
		/// </summary>
		public static Logic.NFeature.Item GetPriorityPeriodItem(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
		{
			Logic.NFeature.Item priority = null;
			foreach (Logic.NFeature.Item item in UsableItems(flyweight))
			{
				if (null == priority || EndTime(item) < EndTime(priority))
					priority = item;
			}
			return priority;
		}

		private static System.DateTime EndTime(Logic.NFeature.Item item)
		{
			if (null == item.Period || item.Period.IsInfinite)
				return System.DateTime.MaxValue;
			return item.Period.EndTime;
		}
			/// <summary>
		/// Puts the agent on the terrain at offset (x on a floor, y on a ladder) and gives it a
		/// fresh action there: standing or hanging still, facing direction, dead or alive.
		/// </summary>
		public static void InitializeAction(NGameObject.NObject.NField.Agent agent, bool dead, NPhysics.NMatrix.Terrain terrain, int offset, bool direction)
		{
			NGameObject.NObject.NField.NAgent.Action action = agent.ActionNew;
			// A new agent has not been updated yet: its action starts now.
			if (0 == action.LastUpdateTick)
				action.LastUpdateTick = Logic.Static.Entity.ServerTick;
			ulong tick = action.LastUpdateTick;

			int revise = PlaceWalker(agent, terrain, offset, tick);
			if (terrain.IsVertical)
			{
				NAction.NBase.Vertical.Set(action, tick, revise, direction, 0);
				NAction.NJump.Climb.Set(action, tick);
			}
			else
			{
				NAction.NBase.Stand.Set(action, tick, revise, direction, 0);
				NAction.NJump.Land.Set(action);
			}

			// A dead agent keeps the death it already has, so its dead tick stays.
			if (dead && false == action.IsDead)
				action.SetExtra(Logic.NFeature.NProperty.NAction.NExtra.Dead.Create(tick), NAction.NExtra.Static.Dead);
			else if (false == dead)
				NAction.NExtra.Normal.Set(agent, action);
		}

		/// <summary>
		/// The agent enters the terrain at x from tick on, keeping the action it has; updates run
		/// from then.
		/// </summary>
		public static void InitializeActionEnter(NGameObject.NObject.NField.Agent agent, NPhysics.NMatrix.Terrain terrain, int x, ulong tick)
		{
			agent.ActionNew.LastUpdateTick = tick;
			PlaceWalker(agent, terrain, x, tick);
			agent.ActionNew.IsEnter = true;
		}

		// The walker goes onto the terrain at offset and the agent is drawn there; returns the
		// offset the terrain allows.
		private static int PlaceWalker(NGameObject.NObject.NField.Agent agent, NPhysics.NMatrix.Terrain terrain, int offset, ulong tick)
		{
			NGameObject.NObject.NField.NAgent.Action action = agent.ActionNew;
			NPhysics.NMatrix.Walker walker = action.Walker;
			walker.Terrain = terrain;
			walker.SkipLandCell = null;
			action.Stock.Terrain = Logic.NFeature.NProperty.NAction.Terrain.Create(terrain.Index, tick);

			int revise;
			if (terrain.IsVertical)
				NPhysics.NMatrix.Static.Command.ResetClimb(walker, offset, out revise);
			else
				NPhysics.NMatrix.Static.Command.ResetWalk(walker, offset, out revise);

			action.InterpolateDiffY = 0;
			if (null != agent.transform)
				agent.transform.position = new UnityEngine.Vector3(walker.Absolute.x, walker.Absolute.y, agent.Position.Z);
			return revise;
		}

		/// <summary>
		/// The player's skill ends when the player's extra action leaves the skill for another
		/// one; a new step of a skill keeps it.
		/// </summary>
		public static void OnChangeExtraAction(NGameObject.NObject.NField.Agent agent, Logic.NFeature.NProperty.NAction.IExtra stock)
		{
			if (null == agent.LogicAgent || Logic.Static.Entity.User != agent.LogicAgent)
				return;
			if (NActionType.ExtraSkill != agent.ActionNew.ExtraType || null == agent.ActionNew.Stock.Extra)
				return;
			if (NActionType.ExtraSkill == stock.Type)
				return;

			Logic.Static.Entity.User.Skill.Close();
		}

		/// <summary>
		/// Where the agent's last base action started: x on a floor, y on a ladder.
		/// </summary>
		public static int GetFromX(Logic.NFeature.IAgent agent)
		{
			return agent.Property.Action.LastStock.Base.FromX;
		}

		/// <summary>
		/// The agent's character drawn in a window: under attachPoint, in its layer, ordered with
		/// the background's widget.
		/// </summary>
		public static NGameObject.NObject.Creature AttachUserOnUI(Logic.NFeature.IAgent agent, bool direction, UnityEngine.GameObject attachPoint, UnityEngine.GameObject background)
		{
			return NGameProcess.NCreature.Character.AddUICreatureComponent(attachPoint, agent, direction, attachPoint.layer, background.GetComponent<UIWidget>());
		}

		/// <summary>
		/// A character known only by its view (ranking, megaphone, another user), drawn at scale.
		/// </summary>
		public static NGameObject.NObject.Creature AttachUserOnUI(UnityEngine.GameObject attachPoint, UIWidget background, Logic.NConfig.UserView.Info info, UnityEngine.Vector3 scale, bool direction)
		{
			NGameObject.NObject.Creature creature = NGameProcess.NCreature.Character.AddUICreatureComponent(attachPoint, info, direction, attachPoint.layer, background);
			creature.GameObject.transform.localScale = new UnityEngine.Vector3(scale.x, scale.y, 1f);
			return creature;
		}

		/// <summary>
		/// The NPC drawn in a window under parent, facing direction.
		/// </summary>
		public static NGameObject.NObject.Creature AttachNpcOnUI(ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy, bool direction, UnityEngine.GameObject parent, UnityEngine.GameObject background)
		{
			return NGameProcess.NCreature.Dummy.AddCreatureComponent(parent, dummy, direction, parent.layer, background.GetComponent<UIWidget>(), UIPriority);
		}

		public static NGameObject.NObject.Creature AttachNpcOnUI(ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy, bool direction, UnityEngine.GameObject parent, UnityEngine.GameObject background, UnityEngine.Vector3 scale)
		{
			NGameObject.NObject.Creature creature = AttachNpcOnUI(dummy, direction, parent, background);
			creature.GameObject.transform.localScale = new UnityEngine.Vector3(scale.x, scale.y, 1f);
			return creature;
		}

		// Portraits load before the field's own creatures, as the characters of windows do.
		private const uint UIPriority = 200;

		/// <summary>
		/// A portrait of someone who is only remembered: drawn in gray.
		/// </summary>
		public static void SetCreatureGrayFx(NGameObject.NControl.IControl control, NGameObject.NObject.Creature creature)
		{
			if (null == control || null == creature)
				return;
			creature.SetColor(new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1f));
		}
	}
}
