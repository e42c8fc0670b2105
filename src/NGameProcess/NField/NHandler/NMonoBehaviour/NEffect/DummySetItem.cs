namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect
{
	using NGameObject.NObject.NField.NEffect.NDummySetItemData;

	/// <summary>
	/// Loops a set-item effect visual on a preview character for as long as the preview's slot
	/// still shows that set effect.
	/// </summary>
	public class DummySetItem : NBase.ALogicObjectComponent2<NGameObject.NObject.NField.NEffect.DummySetItem>
	{
		public override void Update()
		{
			if (null == LogicObject)
				return;

			NGameObject.NObject.NField.NEffect.DummySetItemRoot root = LogicObject.Root;
			DrawManager manager = null;
			DrawData drawData = null;
			if (Static.Instance.DrawManagerTree.TryGetValue(root.ControlType, out manager))
				drawData = manager.Search(root.Index);

			if (null == drawData || root.Flyweight != drawData.SetEffectFlyweight)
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
			LogicObject = null;
		}
	}
}
