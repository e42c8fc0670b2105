namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect
{
	using System.Collections.Generic;
	using NGameObject.NObject.NField;
	using NGameObject.NObject.NField.NEffect.NCommon;
	using UnityEngine;

	/// <summary>
	/// Shared steps of the effect components: loading a visual's animation under the effect object,
	/// timing it, and tearing it down.
	/// </summary>
	public static class Common
	{
		/// <summary>
		/// A frame's original UVs, kept while a component reshapes the frames.
		/// </summary>
		public class SpriteItem
		{
			public Rect uvs;
		}

		/// <summary>
		/// An effect follows an agent only while the agent is still on the field with its logic
		/// pair.
		/// </summary>
		public static bool CheckAgent(Agent agent)
		{
			return null != agent && null != agent.gameObject && null != agent.LogicAgent;
		}

		/// <summary>
		/// Starts loading the visual's animation under the effect object. A looping animation
		/// (loopCycle) never times out; another times out after one pass. False when the visual
		/// has nothing to load.
		/// </summary>
		public static bool LoadAnim(Visual visual, GameObject logicObject, bool loopCycle)
		{
			if (null == visual.Flyweight || null == visual.Flyweight.AssetFlyweight || null == logicObject)
				return false;

			visual.Anim = Visual.AnimData.Capture(logicObject);
			visual.Anim.LoopCycle = loopCycle;
			visual.Anim.Pending = true;
			visual.Anim.StartTime = Time.time;
			visual.Anim.Resource = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(visual.Flyweight.AssetFlyweight, visual, OnLoadSuccess, OnLoadFailure, false);
			return null != visual.Anim.Resource;
		}

		private static void OnLoadSuccess(NBase.NObject.Resource.GameObject resource)
		{
			Visual visual = resource.Pair as Visual;
			// The visual was unloaded or reused while loading: the late object is dropped.
			if (null == visual || null == visual.Anim || resource != visual.Anim.Resource || null == visual.Anim.LogicObject)
			{
				NBase.NProcess.NPerform.Resource.Unload(resource);
				return;
			}

			Transform transform = resource.Value.transform;
			transform.parent = visual.Anim.LogicObject.transform;
			transform.localPosition = new Vector3(visual.LocalPosition.x, visual.LocalPosition.y, visual.zOrder);
			// A left-facing effect is mirrored.
			transform.localScale = new Vector3(visual.Context.Direction ? 1.0f : -1.0f, 1.0f, 1.0f);
			Layer.ChangeLayersRecursively(transform, visual.Context.Layer);

			EzPackedSprite sprite = resource.Value.GetComponent<EzPackedSprite>();
			if (null != sprite)
			{
				if (string.IsNullOrEmpty(visual.Flyweight.Animation))
					sprite.PlayAnim(0);
				else
					sprite.PlayAnim(visual.Flyweight.Animation);
				EzUVAnimation anim = sprite.GetCurAnim();
				visual.Anim.TimeLength = (null == anim) ? 0.0f : anim.GetDuration();
			}
			visual.Anim.Sprite = sprite;
			visual.Anim.Elapse = 0.0f;
			visual.Anim.Pending = false;

			if (null != visual.LoadSuccess)
				visual.LoadSuccess(visual);
			if (null != visual.OnLoadSuccessListener)
				visual.OnLoadSuccessListener.OnLoadSuccess(visual);
		}

		private static void OnLoadFailure(NBase.NObject.Resource.GameObject resource, string error)
		{
			Visual visual = resource.Pair as Visual;
			if (null != visual && null != visual.Anim && resource == visual.Anim.Resource)
				visual.Anim.Pending = false;
		}

		/// <summary>
		/// One frame of an effect that plays its visual from the visual's tick, once or looping:
		/// the animation is loaded, timed, and the effect object destroyed when it is over. False
		/// once destroyed.
		/// </summary>
		public static bool Play(GameObject logicObject, Visual visual, bool loopCycle)
		{
			if (visual.Tick > Logic.Static.Entity.ServerTick)
				return true;

			if (null == visual.Anim)
			{
				if (LoadAnim(visual, logicObject, loopCycle))
					return true;
				Destroy(logicObject, visual);
				return false;
			}

			if (CheckTimeout(visual))
			{
				Destroy(logicObject, visual);
				return false;
			}

			UpdateAnim(visual);
			return true;
		}

		/// <summary>
		/// Counts the time the loaded animation has played.
		/// </summary>
		public static void UpdateAnim(Visual visual)
		{
			if (null == visual.Anim || visual.Anim.Pending)
				return;

			visual.Anim.Elapse += Time.deltaTime;
		}

		/// <summary>
		/// A one-pass animation is over once it has played its length; so is one whose load
		/// failed.
		/// </summary>
		public static bool CheckTimeout(Visual visual)
		{
			if (null == visual.Anim || visual.Anim.Pending)
				return false;
			if (null == visual.Anim.Sprite)
				return true;

			return false == visual.Anim.LoopCycle && visual.Anim.TimeLength <= visual.Anim.Elapse;
		}

		/// <summary>
		/// Hides the animation at once and destroys the effect object; the component's OnDestroy
		/// then unloads what the visual holds.
		/// </summary>
		public static void Destroy(GameObject logicObject, Visual visual)
		{
			if (null != visual && null != visual.Anim && null != visual.Anim.Resource && null != visual.Anim.Resource.Value)
				visual.Anim.Resource.Value.SetActive(false);

			if (null != logicObject)
				Object.Destroy(logicObject);
		}

		public static void UnloadAnim(Visual visual)
		{
			if (null == visual || null == visual.Anim)
				return;

			if (null != visual.Anim.Resource)
				NBase.NProcess.NPerform.Resource.Unload(visual.Anim.Resource);
			Visual.AnimData.Release(visual.Anim);
			visual.Anim = null;
		}

		/// <summary>
		/// The visual no longer counts against the heavy effect limit.
		/// </summary>
		public static void ReleaseHeavyEffect(Visual visual)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == visual || null == field || null == field.EffectManager)
				return;

			field.EffectManager.ReleaseHeavyEffect(visual);
		}

		/// <summary>
		/// Saves the UVs of every frame, per texture animation (null for a missing frame).
		/// </summary>
		public static void RegistPackSprite(EzPackedSprite sprite, out List<List<SpriteItem>> items)
		{
			items = new List<List<SpriteItem>>();
			foreach (EzTextureAnim anim in sprite.textureAnimations)
			{
				List<SpriteItem> frames = new List<SpriteItem>();
				if (null != anim)
				{
					foreach (EzCSpriteFrame frame in anim.spriteFrames)
						frames.Add(null == frame ? null : new SpriteItem { uvs = frame.uvs });
				}
				items.Add(frames);
			}
		}

		/// <summary>
		/// Puts back the UVs saved by RegistPackSprite.
		/// </summary>
		public static void RevertSpriteItem(EzPackedSprite sprite, List<List<SpriteItem>> items)
		{
			if (null == sprite || null == items)
				return;

			for (int i = 0; i < sprite.textureAnimations.Length && i < items.Count; ++i)
			{
				EzTextureAnim anim = sprite.textureAnimations[i];
				if (null == anim)
					continue;
				for (int j = 0; j < anim.spriteFrames.Length && j < items[i].Count; ++j)
				{
					if (null != anim.spriteFrames[j] && null != items[i][j])
						anim.spriteFrames[j].uvs = items[i][j].uvs;
				}
			}
		}
	}
}
