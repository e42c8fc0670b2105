namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect
{
	using UnityEngine;

	/// <summary>
	/// Plays a flash visual once while carrying it from the root's start point to its end point;
	/// Ratio is the share of the way done, hastened by the root's factor. It ends with the agent.
	/// </summary>
	public class Flash : NBase.ALogicObjectComponent2<NGameObject.NObject.NField.NEffect.Flash>
	{
		public override void Update()
		{
			if (null == LogicObject)
				return;

			NGameObject.NObject.NField.NEffect.FlashRoot root = LogicObject.Root;
			NGameObject.NObject.NField.NEffect.NCommon.Visual visual = LogicObject.Visual;
			if (false == Common.CheckAgent(root.Agent))
			{
				Common.Destroy(LogicObject.GameObject, visual);
				return;
			}

			if (false == Common.Play(LogicObject.GameObject, visual, false) || null == visual.Anim || null == visual.Anim.Sprite)
				return;

			LogicObject.Ratio = (0.0f < visual.Anim.TimeLength) ? Mathf.Clamp01(visual.Anim.Elapse * root.Factor / visual.Anim.TimeLength) : 1.0f;
			Transform transform = LogicObject.GameObject.transform;
			transform.position = new Vector3(Mathf.Lerp(root.FromX, root.ToX, LogicObject.Ratio), Mathf.Lerp(root.FromY, root.ToY, LogicObject.Ratio), transform.position.z);
		}

		public override void OnDestroy()
		{
			if (null == LogicObject)
				return;

			Common.UnloadAnim(LogicObject.Visual);
			Common.ReleaseHeavyEffect(LogicObject.Visual);
			LogicObject = null;
		}
	}
}
