namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect
{
	using UnityEngine;

	/// <summary>
	/// A character effect sprite emitted from its agent: it starts the create radius away at the
	/// root's angle, moves on along that angle at the move speed, and ends after its lifetime or
	/// with the agent.
	/// </summary>
	public class EmissionEffect : NBase.ALogicObjectComponent2<NGameObject.NObject.NField.NEffect.EmissionEffect>
	{
		private bool init;
		private float lifeCurTime;
		private Vector3 direction;

		public override void Update()
		{
			if (null == LogicObject)
				return;

			NGameObject.NObject.NField.NEffect.EmissionEffectRoot root = LogicObject.Root;
			NGameObject.NObject.NField.NEffect.NCommon.Visual visual = LogicObject.Visual;
			if (false == Common.CheckAgent(root.Agent))
			{
				Common.Destroy(LogicObject.GameObject, visual);
				return;
			}

			if (visual.Tick > Logic.Static.Entity.ServerTick)
				return;

			if (null == visual.Anim)
			{
				if (false == Common.LoadAnim(visual, LogicObject.GameObject, true))
					Common.Destroy(LogicObject.GameObject, visual);
				return;
			}

			if (null == visual.Anim.Sprite)
				return;

			Transform transform = visual.Anim.Resource.Value.transform;
			if (false == init)
			{
				init = true;
				// The angle is in degrees, counterclockwise from the right.
				direction = Quaternion.AngleAxis(root.angle, Vector3.forward) * Vector3.right;
				transform.position += direction * root.Flyweight.CreateRadius;
			}

			Common.UpdateAnim(visual);
			lifeCurTime += Time.deltaTime;
			transform.position += direction * root.Flyweight.MoveSpeed * Time.deltaTime;

			// LifeTime is in milliseconds.
			if (lifeCurTime >= root.Flyweight.LifeTime / 1000.0f)
				Common.Destroy(LogicObject.GameObject, visual);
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
