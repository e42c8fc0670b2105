using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NObject.NField.NHud.NProceduralHud
{
	/// <summary>
	/// Sprite lookup built from an EZ packed sprite prefab: every frame of every texture animation
	/// becomes a quad of the sprite's size, centred on the given position.
	/// </summary>
	public class EzSpriteCache : ISpriteCache
	{
		private Dictionary<string, List<Sprite>> animations;
		private Material material;

		public Material GetSharedMaterial ()
		{
			return material;
		}

		public void Execute (GameObject prefab)
		{
			Clear();
			var packedSprite = prefab.GetComponent<EzPackedSprite>();
			var renderer = prefab.GetComponent<Renderer>();
			if(null == packedSprite || null == renderer)
			{
				Debug.LogError("Invalid packed sprite at " + prefab.name);
				return;
			}

			animations = new Dictionary<string, List<Sprite>>();
			float w2 = packedSprite.width * 0.5f;
			float h2 = packedSprite.height * 0.5f;
			foreach(var textureAnim in packedSprite.textureAnimations)
			{
				var frames = new List<Sprite>();
				foreach(var frame in textureAnim.spriteFrames)
				{
					var rectUV = frame.uvs;
					var sprite = new Sprite();
					sprite.width = packedSprite.width;
					sprite.height = packedSprite.height;
					sprite.uvs = new Vector2[4];
					sprite.uvs[0] = new Vector2(rectUV.x, rectUV.y);
					sprite.uvs[1] = new Vector2(rectUV.x, rectUV.y + rectUV.height);
					sprite.uvs[2] = new Vector2(rectUV.x + rectUV.width, rectUV.y);
					sprite.uvs[3] = new Vector2(rectUV.x + rectUV.width, rectUV.y + rectUV.height);
					sprite.toConer = new Vector3[4];
					sprite.toConer[0] = new Vector3(-w2, -h2, 0);
					sprite.toConer[1] = new Vector3(-w2, h2, 0);
					sprite.toConer[2] = new Vector3(w2, -h2, 0);
					sprite.toConer[3] = new Vector3(w2, h2, 0);
					frames.Add(sprite);
				}
				// A repeated animation name keeps the first one.
				if(false == animations.ContainsKey(textureAnim.name))
					animations.Add(textureAnim.name, frames);
			}
			this.material = renderer.sharedMaterial;
		}

		/// <summary>
		/// A name alone gives the first frame of the animation of that name.
		/// </summary>
		public Sprite Get (string spriteName)
		{
			return Get(0, spriteName);
		}

		public Sprite Get (int frameIndex, string animName)
		{
			if(null == animations)
				return null;
			var frames = (List<Sprite>)null;
			if(false == animations.TryGetValue(animName, out frames))
				return null;
			if(frameIndex < 0 || frames.Count <= frameIndex)
				return null;
			return frames[frameIndex];
		}

		public void Clear ()
		{
			if(null != animations)
			{
				animations.Clear();
				animations = null;
			}
			material = null;
		}
	}
}
