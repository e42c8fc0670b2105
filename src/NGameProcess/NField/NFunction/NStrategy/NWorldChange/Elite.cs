/*
 * World-change strategy for the elite dungeon, driven in the order Load, Prepare, Enter. Load
 * keeps the completion callback and asynchronously loads the EliteBossWarning UI onto the field.
 * Prepare hides that UI and plays its closing effect. Enter fades in, plays the opening effect,
 * and starts an eight-frame border animation plus a frame overlay. Once the opening effect ends,
 * DestroyCallback unloads the warning UI and clears the field reference, so Prepare and Enter both
 * need a completed Load first.
 */
using NGameObject.NObject;
using UnityEngine;
using Swift.Infra;

namespace NGameProcess.NField.NFunction.NStrategy.NWorldChange
{
	/// 엘리트 던전
	public class Elite : IStrategy, Swift.Infra.NFlyweight.IStrategy
	{
		/// <summary>
		/// Set by Load and invoked without a null check by both load-complete handlers, so Load
		/// must run before either handler fires.
		/// </summary>
		private LoadComplete.Callback callback = null;

		public Elite()
		{ }

		#region IStrategy 상속
		public string Type
		{
			get
			{
				return "Elite";
			}
		}

		public void Load(LoadComplete.Callback callback)
		{
			this.callback = callback;

			NGameObject.NObject.Field field = Static.Instance.Field;
			// The method group binds to whichever LoadComplete overload matches the loader's
			// delegate type. Both overloads end by calling the stored callback.
			field.EliteBossWarning = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.EliteBossWarning>.Load(LoadComplete);
		}

		public void Prepare()
		{
			NGameObject.NObject.Field field = Static.Instance.Field;
			NGameObject.NControl.MainInterface control = Static.Instance.Field.MainInterface.Control;

			// Screen size is twice the anchors' offsets from the interface centre. A left-bottom x
			// of -640 and a right-top y of 360 give 1280 by 720.
			Vector2 screenSize = new Vector2(Mathf.Abs(control.LeftBottomAnchor.transform.localPosition.x * 2f), Mathf.Abs(control.RightTopAnchor.transform.localPosition.y * 2f));

			field.EliteBossWarning.Control.Enable(false);

			field.EliteBossWarning.Control.ShowCloseEffect(screenSize);
		}

		public void Enter()
		{
			NGameObject.NObject.Static.Instance.Field.FadeEvent.FadeIn();
			NBase.NObject.Static.Instance.Fader.FadeIn();

			NGameObject.NObject.Field field = Static.Instance.Field;
			NGameObject.NControl.MainInterface control = Static.Instance.Field.MainInterface.Control;

			Vector2 screenSize = new Vector2(Mathf.Abs(control.LeftBottomAnchor.transform.localPosition.x * 2f), Mathf.Abs(control.RightTopAnchor.transform.localPosition.y * 2f));
			// DestroyCallback is passed to the opening effect so the warning UI is released after
			// it plays.
			field.EliteBossWarning.Control.ShowOpenEffect(DestroyCallback, 1.0f, screenSize);

			// 효과
			UIBase.NComponent.CUIScreenEffect finishEffect = Static.Instance.Field.MainInterface.Control.FinishEffect;
			finishEffect.gameObject.SetActive(true);

			int nMax = 8;
			System.Collections.Generic.List<NBase.NObject.NFlyweight.Asset> list = new System.Collections.Generic.List<NBase.NObject.NFlyweight.Asset>();
			// The frame sequence is built in order from texture codes EliteFrameEffect_0 through
			// EliteFrameEffect_7.
			for (int i = 0; i < nMax; ++i)
			{
				string key = "EliteFrameEffect_";
				ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight fly = ClientLogic.Table.NFlyweight.NTexture.Texture.Static.Instance.Container.SearchCode(key + i);
				
				list.Add(fly.AssetFlyweight);
			}

			Static.Instance.Field.MainInterface.Control.FinishEffect.Play(list, 1.2f, screenSize, 10000);

			// BG 테두리
			ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight bgFly = ClientLogic.Table.NFlyweight.NTexture.Texture.Static.Instance.Container.SearchCode("EliteFrame");
			Static.Instance.Field.MainInterface.Control.SceneEffect.gameObject.SetActive(true);
			Static.Instance.Field.MainInterface.Control.SceneEffect.Play(bgFly.AssetFlyweight, 10000f, screenSize, 1);
		}
		#endregion

		public void DestroyCallback()
		{
			NGameObject.NObject.Field field = Static.Instance.Field;

			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.EliteBossWarning>.Unload(field.EliteBossWarning);
			// After unloading, the reference is cleared. Any later Prepare or Enter would then
			// need a fresh Load.
			field.EliteBossWarning = null;
		}

		private void LoadComplete(NGameObject.NObject.NField.NControl.EliteBossWarning objectControl)
		{
			NGameObject.NObject.Field field = Static.Instance.Field;
			callback();
		}

		private void LoadComplete(UnityEngine.Object obj, NGameObject.NResource.IContext context)
		{
			NGameObject.NObject.Field field = Static.Instance.Field;
			field.LoadCompleteUI(obj, context);

			callback();
		}
	}
}
