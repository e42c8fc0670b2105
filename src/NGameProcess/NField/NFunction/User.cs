namespace NGameProcess.NField.NFunction
{
	using AgentObject = NGameObject.NObject.NField.AgentObject;

	/// <summary>
	/// The user characters of the field (the player and the others in the world) and the revive
	/// popup a dead player gets in an ordinary world.
	/// </summary>
	public static class User
	{
		// The player's property, as the field functions read it.
		public static Logic.NFeature.NAgent.Property Property { get { return Logic.Static.Entity.User.Property; } }

		/// <summary>
		/// Builds the field agent of a user, paired with its logic agent both ways; it starts
		/// alive and turns into its tomb when dead.
		/// </summary>
		public static NGameObject.NObject.NField.Agent BuildUser(Logic.NFeature.IAgent agent)
		{
			NGameObject.NObject.NField.Agent fieldAgent = new AgentObject(NHandler.NAgent.NUser.Static.Instance.Live).Agent;
			// The player draws on the player's layer, every other user on one of the users' layers.
			NGameObject.NObject.NField.ActorLayer layer = NGameObject.NObject.Static.Instance.Field.ActorLayer;
			fieldAgent.Position.CaptureLayer(Logic.Static.Entity.User == agent ? layer.GetPC() : layer.User.Dequeue());
			fieldAgent.LogicAgent = agent;
			agent.Pair = fieldAgent;
			// Its body, drawn from its customizing and the equipment it shows.
			fieldAgent.Creature = NGameProcess.NCreature.Character.AddFieldCreatureComponent(fieldAgent.Resource, agent, agent, fieldAgent.Resource.layer, null);
			if (Logic.Static.Entity.User == agent)
			{
				// The player's own body is tagged as the PC and carries its rope triggers: one above
				// it that takes a rope while up or jump is held, one at its feet that steps down
				// onto a rope below (both are shown and hidden as the player jumps and lands).
				fieldAgent.gameObject.tag = "PC";
				fieldAgent.gameObject.AddComponent<NGameObject.NObject.NField.PC>().Agent = fieldAgent;
				AddRopeTrigger<ClientLogic.NAction.VerticalUpTrigger>(fieldAgent, "VerticalUp");
				AddRopeTrigger<ClientLogic.NAction.VerticalDownTrigger>(fieldAgent, "VerticalDown");
				// Its touch box, the job's actor size from its feet up, which a colliding dummy meets.
				var actor = agent.Property.Player.Job.Actor;
				UnityEngine.BoxCollider touch = fieldAgent.gameObject.AddComponent<UnityEngine.BoxCollider>();
				touch.isTrigger = true;
				touch.size = new UnityEngine.Vector3(actor.Width.Value, actor.Height.Value, 1f);
				touch.center = new UnityEngine.Vector3(0f, actor.Height.Value / 2f, 0f);
			}
			// The select box over its body, named after the character: the player's own tap shows
			// its buffs (SelectSelf), another user's asks for that one's profile (SelectUser).
			UnityEngine.GameObject box = new UnityEngine.GameObject(agent.Property.Player.CharName);
			box.transform.parent = fieldAgent.Resource.transform;
			box.AddComponent<UnityEngine.BoxCollider>().size = new UnityEngine.Vector3(40.0f, 80.0f, 0.0f);
			UIBase.NComponent.CUIButton button = box.AddComponent<UIBase.NComponent.CUIButton>();
			button.Handler = Logic.Static.Entity.User == agent ? (NBase.NObject.IHandler)new NHandler.NControl.SelectSelf() : new NHandler.NControl.SelectUser();
			button.SetReturnKey(fieldAgent);
			return fieldAgent;
		}

		private static void AddRopeTrigger<T>(NGameObject.NObject.NField.Agent fieldAgent, string name) where T : UnityEngine.Component
		{
			UnityEngine.GameObject trigger = new UnityEngine.GameObject(name);
			trigger.transform.parent = fieldAgent.Resource.transform;
			trigger.transform.localPosition = UnityEngine.Vector3.zero;
			trigger.layer = fieldAgent.Resource.layer;
			trigger.AddComponent<UnityEngine.BoxCollider>().isTrigger = true;
			trigger.AddComponent<T>();
		}

		/// <summary>
		/// Opens the revive popup: revive in town, or pay to revive on the spot (after a confirm).
		/// </summary>
		public static void OpenRevivePopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field.RevivePopup)
				return;

			field.RevivePopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.RevivePopup>.Load(LoadCompleteRevivePopup);
		}

		private static void LoadCompleteRevivePopup(NGameObject.NObject.NField.NControl.RevivePopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.RevivePopup);

			NGameObject.NControl.RevivePopup control = objectControl.Control;
			control.ReviveButton.Handler = new NHandler.NControl.NRevivePopup.Revive();
			control.CashReviveButton.Handler = new NHandler.NControl.NRevivePopup.ReviveDirect(false, false);
			control.CashHyperReviveButton.Handler = new NHandler.NControl.NRevivePopup.ReviveDirect(false, true);
			control.BuffFreezerItemUseButton.Handler = new NHandler.NControl.NRevivePopup.BuffFreezerCheck();

			NGameObject.NControl.StackControl.Push(control);
			control.Enable(false);

			// 보급형 X 버튼 변경
			CheerupPackagePopup.Update();
		}
	}
}
