namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect
{
	/// <summary>
	/// Shows an effect visual on an interface widget: it follows the widget, is scaled by the
	/// root's multiple on the root's layer, loops when the root says so, and ends at the end tick.
	/// </summary>
	public class AttachPoint : NBase.ALogicObjectComponent2<NGameObject.NObject.NField.NEffect.AttachPoint>
	{
		private bool attached;

		public override void Update()
		{
			if (null == LogicObject)
				return;

			NGameObject.NObject.NField.NEffect.AttachPointRoot root = LogicObject.Root;
			NGameObject.NObject.NField.NEffect.NCommon.Visual visual = LogicObject.Visual;
			if (null == root.AttachPoint || root.EndTick <= Logic.Static.Entity.ServerTick)
			{
				Common.Destroy(LogicObject.GameObject, visual);
				return;
			}

			if (false == Common.Play(LogicObject.GameObject, visual, root.Loop) || null == visual.Anim || null == visual.Anim.Sprite)
				return;

			if (false == attached)
			{
				attached = true;
				visual.Anim.Resource.Value.transform.localScale *= root.ScaleMultiple;
				NGameObject.NObject.NField.Layer.ChangeLayersRecursively(LogicObject.GameObject.transform, root.Layer);
			}
			LogicObject.GameObject.transform.position = root.AttachPoint.transform.position;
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
