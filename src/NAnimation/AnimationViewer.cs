/*
 * On Awake copies the animation names of the first EzPackedSprite on SpriteObject or its children
 * into AnimName.
 */
using UnityEngine;

namespace NAnimation
{
	public class AnimationViewer : MonoBehaviour
	{
		public GameObject		SpriteObject;
		public string[]			AnimName;
		
		private EzPackedSprite	_sprite;
		public 	EzPackedSprite	Sprite
		{
			get { return _sprite; } 
		}

		void Awake()
		{
			_sprite = SpriteObject.GetComponentInChildren< EzPackedSprite >();
			// Without a sprite AnimName keeps whatever the inspector set.
			if( null == _sprite )
				return;
			
			AnimName = new string[ _sprite.animations.Length ];
			int animCount = 0;
			foreach( EzUVAnimation anim in Sprite.animations )
			{
				AnimName[ animCount ] = anim.name;
				animCount++;
			}
		}
	}
}
