namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect
{
	/// <summary>
	/// Loops a buff visual on its agent for as long as the agent holds the buff.
	/// </summary>
	public class Buff : NBase.ALogicObjectComponent2<NGameObject.NObject.NField.NEffect.Buff>
	{
		public override void Update()
		{
			if (null == LogicObject)
				return;

			NGameObject.NObject.NField.NEffect.BuffRoot root = LogicObject.Root;
			if (false == Common.CheckAgent(root.Agent) || false == root.Agent.LogicAgent.Property.BuffManager.Tree.ContainsKey(root.BuffHandle))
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
			Common.ReleaseHeavyEffect(LogicObject.Visual);
			LogicObject.Release();
			LogicObject = null;
		}
	}
}
