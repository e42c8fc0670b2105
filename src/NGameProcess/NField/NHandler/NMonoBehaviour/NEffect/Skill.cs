namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect
{
	/// <summary>
	/// Plays a skill effect visual once on its agent. It ends with the agent, and when the agent's
	/// skill manager clears the effects of earlier skill action frames.
	/// </summary>
	public class Skill : NBase.ALogicObjectComponent2<NGameObject.NObject.NField.NEffect.Skill>
	{
		public override void Update()
		{
			if (null == LogicObject)
				return;

			NGameObject.NObject.NField.NEffect.SkillRoot root = LogicObject.Root;
			if (false == Common.CheckAgent(root.Agent)
				|| (root.Agent.SkillManager.ClearExpiredEffect && root.SkillActionFrame != root.Agent.SkillManager.SkillActionFrame))
			{
				Common.Destroy(LogicObject.GameObject, LogicObject.Visual);
				return;
			}

			Common.Play(LogicObject.GameObject, LogicObject.Visual, false);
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
