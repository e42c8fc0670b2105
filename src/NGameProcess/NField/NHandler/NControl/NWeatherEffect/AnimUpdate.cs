/*
 * Plays a packed-sprite animation that fades in and later fades out. Start records the server
 * tick, makes the sprite fully transparent and plays anim. Update then runs FadeIn until alpha
 * reaches 1, and runs FadeOut after that.
 */
using UnityEngine;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NHandler.NControl.NWeatherEffect
{
	public class AnimUpdate : MonoBehaviour
	{
		public string anim;
		public ulong startTick = 0;
		public ulong endTick = 0;
		public bool flag = false;

		private EzPackedSprite sprite;
		public AnimUpdate()
		{
		}

		public void Initialize(ulong endTick)
		{
			this.endTick = endTick;
		}

		void Start()
		{
			startTick = Logic.Static.Entity.ServerTick;
			sprite = GetComponent<EzPackedSprite>();
			sprite.SetColor(new Vector4(1, 1, 1, 0));
			sprite.PlayAnim(anim);
			flag = true;
		}

		void Update()
		{
			if (flag)
			{
				FadeIn();
			}
			else
			{
				FadeOut();
			}
		}

		private void FadeIn()
		{
			ulong status = Logic.Static.Entity.ServerTick;
			// Alpha rises by 0.1 every 300 ticks, so starting from 0 it takes about ten steps.
			// flag flips once a step begins with alpha already at 1 or more.
			if (300 <= status - startTick)
			{
				startTick = status;
				if (1 <= sprite.color.a)
				{
					flag = false;
				}
				sprite.SetColor(new Vector4(1, 1, 1, sprite.color.a + 0.1f));
			}
		}

		private void FadeOut()
		{
			ulong status = Logic.Static.Entity.ServerTick;
			// Within 3000 ticks of endTick, alpha drops by 0.1 and endTick moves 300 ticks later,
			// so the next drop comes 300 ticks after this one.
			if (endTick - status <= 3000)
			{
				endTick += 300;
				sprite.SetColor(new Vector4(1, 1, 1, sprite.color.a - 0.1f));
			}
		}
	}
}
