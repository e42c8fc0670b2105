namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect
{
	using UnityEngine;

	/// <summary>
	/// Flies a curved shot from the root's start point to its end point over the move time, on the
	/// tween bullet curves (key 0 or 1 by the marker's parity). A return shot flies out on key 2
	/// and back on key 3, each leg in half the move time.
	/// </summary>
	public class CurvedBullet : NBase.ALogicObjectComponent2<NGameObject.NObject.NField.NEffect.CurvedBullet>
	{
		private LTSpline spline;
		private bool back;
		private float accum;

		public override void Update()
		{
			if (null == LogicObject)
				return;

			NGameObject.NObject.NField.NEffect.CurvedBulletRoot root = LogicObject.Root;
			NGameObject.NObject.NField.NEffect.NCommon.Visual visual = LogicObject.Visual;
			if (NGameObject.NObject.Static.Instance.Field.RemoveShotEffect.IsCancel(root.EffectIndex, root.MarkerHandle) || false == Common.CheckAgent(root.FromAgent))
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

			if (Common.CheckTimeout(visual))
			{
				Common.Destroy(LogicObject.GameObject, visual);
				return;
			}

			if (null == visual.Anim.Sprite)
				return;

			Common.UpdateAnim(visual);

			// MoveTimeLength is in milliseconds.
			float legTime = root.MoveTimeLength * 0.001f * (root.Return ? 0.5f : 1.0f);
			Vector3 to = root.ToPosition;
			if (null == spline)
				spline = new LTSpline(TweenBulletData.ConvertAniCurveToPoint(root.FromPosition, to, root.Return ? 2 : (int)(root.MarkerHandle % 2)));

			accum += Time.deltaTime;
			if (accum >= legTime)
			{
				if (false == root.Return || back)
				{
					Common.Destroy(LogicObject.GameObject, visual);
					return;
				}
				back = true;
				accum -= legTime;
				spline = new LTSpline(TweenBulletData.ConvertAniCurveToPoint(to, root.FromPosition, 3));
			}

			visual.Anim.Resource.Value.transform.position = spline.point((0.0f < legTime) ? accum / legTime : 1.0f);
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
