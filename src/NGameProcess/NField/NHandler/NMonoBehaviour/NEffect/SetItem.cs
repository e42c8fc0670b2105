namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect
{
	/// <summary>
	/// Loops a set-item effect visual on its agent. An animation set's visual ends once the agent
	/// plays another animation than the one it was started with; every visual ends with the agent.
	/// </summary>
	public class SetItem : NBase.ALogicObjectComponent2<NGameObject.NObject.NField.NEffect.SetItem>
	{
		public override void Update()
		{
			if (null == LogicObject)
				return;

			NGameObject.NObject.NField.NEffect.SetItemRoot root = LogicObject.Root;
			if (false == Common.CheckAgent(root.Agent)
				|| (root.IsAnimationType && root.AnimationName != root.Agent.Creature.Memento.AnimationName))
			{
				Common.Destroy(LogicObject.GameObject, LogicObject.Visual);
				return;
			}

			Common.Play(LogicObject.GameObject, LogicObject.Visual, true);
		}

		public override void OnDestroy()
		{
			if (null == LogicObject)
				return;

			Common.UnloadAnim(LogicObject.Visual);
			LogicObject.Release();
			LogicObject = null;
		}
	}
}
