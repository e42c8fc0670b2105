/*
 * Builds a name-keyed sprite table from an NGUI UIAtlas on a prefab, turning each atlas sprite's
 * pixel rectangle into four UV corners and four corner offsets. Execute clears any earlier table,
 * fills a new one and keeps the atlas material for GetSharedMaterial. Get by name looks sprites
 * up, while the frame-based Get always returns null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NObject.NField.NHud.NProceduralHud
{
	public class NguiSpriteCache : ISpriteCache
	{
		private Dictionary<string, Sprite> sprites;
		private Material material;
		
		public Material GetSharedMaterial ()
		{
			return material;
		}
		
		public void Execute (GameObject prefab)
		{
			Clear();
			
			var atlas = prefab.GetComponent<UIAtlas>();
			
			if(null == atlas || null == atlas.spriteMaterial || null == atlas.spriteMaterial.mainTexture)
			{
				Debug.LogError("Invalid Atlas at " + prefab.name);
				return;
			}
			// The table is created only after the atlas checks pass, so after an invalid atlas
			// every Get returns null.
			sprites = new Dictionary<string, Sprite>();
			var widthTexture = atlas.texture.width;
			var heightTexture = atlas.texture.height;
			
			for(int i=0; i<atlas.spriteList.Count; i++)
			{
				var nsprite = atlas.spriteList[i];
				
				if(null == nsprite) continue;
				
				var rectPixel = new Rect(nsprite.x, nsprite.y, nsprite.width, nsprite.height);
				var rectUV = new Rect(0,0,1,1);
				rectUV.xMin = rectPixel.xMin / widthTexture;
				rectUV.xMax = rectPixel.xMax / widthTexture;
				// Y is flipped: a sprite at y 0 with height 32 on a 256-pixel-high texture gives
				// yMin 0.875 and yMax 1.
				rectUV.yMin = 1-(rectPixel.yMax / heightTexture);
				rectUV.yMax = 1-(rectPixel.yMin / heightTexture);
				
				var sprite = new Sprite();
				sprite.width = nsprite.width;
				sprite.height = nsprite.height;
				
				sprite.uvs = new Vector2[4];
				sprite.uvs[0] = new Vector2(rectUV.x, rectUV.y);
				sprite.uvs[1] = new Vector2(rectUV.x, rectUV.y + rectUV.height);
				sprite.uvs[2] = new Vector2(rectUV.x + rectUV.width, rectUV.y);
				sprite.uvs[3] = new Vector2(rectUV.x + rectUV.width, rectUV.y + rectUV.height);
				
				float w2 = nsprite.width * 0.5f;
				float h2 = nsprite.height * 0.5f;
				
				sprite.toConer = new Vector3[4];
				// Corners are anchored at the left edge and centered vertically, so a 64x32 sprite
				// spans x 0..64 and y -16..16 around the position.
				sprite.toConer[0] = new Vector3(0, -h2, 0);
				sprite.toConer[1] = new Vector3(0, h2, 0);
				sprite.toConer[2] = new Vector3(w2*2, -h2, 0);
				sprite.toConer[3] = new Vector3(w2*2, h2, 0);
				
				// A repeated sprite name makes Dictionary.Add throw, which ends the loop before
				// the material is stored.
				sprites.Add(nsprite.name, sprite);
			}
			this.material = atlas.spriteMaterial;
		}
		
		public Sprite Get (string spriteName)
		{
			if(null == sprites)
				return null;
			
			var sprite = (Sprite)null;
			if(false == sprites.TryGetValue(spriteName, out sprite))
			{
				return null;
			}
			return sprite;
		}
		
		public Sprite Get (int frameIndex, string animName)
		{
			Debug.LogWarning("NGUI Based proceduralHud. Dont use this mothod.");
			return null;
		}
		
		public void Clear () 
		{
			if(null != sprites)
			{
				sprites.Clear();
				sprites = null;
			}
			material = null;
		}
	}
}
