/*
 * Draws a monster HP bar above an agent and animates its fill by clipping the HP sprite. HPBar
 * holds the agent, the vertical offset and the target fill. Active creates one HPBarObject, which
 * instantiates a shared prefab under the agent's resource and attaches Component. Setting Value
 * records a new target and starts a slide. Each frame Component moves the clipping rectangle with
 * the agent and, while a slide runs, lerps the rectangle's width from the previous fill to the
 * target over 0.3 seconds. After Destroy, calling Active builds a new bar.
 */
namespace NGameObject.NObject.NField.NHud
{
	using NBase;
	using UIBase.NComponent;
	using NBase.NProcess.NPerform;
	using UnityEngine;
	
	public class HPBar
	{
		private Agent agent = null;
		private HPBarObject logicObject = null;
		private float offsetY;
		
		public HPBar(Agent agent, float offsetY)
		{
			this.agent = agent;
			this.offsetY = offsetY;
		}
		
		public void Active()
		{
			// A second Active call while a bar exists does nothing.
			if(null != logicObject)
				return;
			
			logicObject = new HPBarObject(this);
		}
		
		private bool Sliding = false;
		private float newPos = 1f;
		
		/// <summary>
		/// The setter is write-only, and 1 means full width, because Slide multiplies the sprite
		/// width by the interpolated value. A new value set mid-slide keeps the elapsed time and
		/// keeps the slide's start fill.
		/// </summary>
		public float Value
		{
			set
			{
				Sliding = true;
				newPos = value;
			}
		}
		
		public void Destroy()
		{
			if(null == logicObject)
				return;
			
			logicObject.Destroy();
			logicObject = null;
		}
		
		private class HPBarObject : ALogicObject
		{
			private HPBar hpBar = null;
			
			
			public HPBarObject(HPBar hpBar)
			{
				this.hpBar = hpBar;
				
				ALogicObjectComponent2<HPBarObject>.Combine<Component>(this.hpBar.agent.Resource, this);
				
				// The prefab is held in a static field, so it is loaded once and then reused by
				// every bar.
				if(null == resource)
				{
					resource = Resources.Load("UI_Hud/HPBarMonster/HPBarMonster", typeof(GameObject));
				}
				
				hpBarGameObject = UnityEngine.Object.Instantiate(resource) as GameObject;
				hpBarGameObject.transform.parent = this.hpBar.agent.Resource.transform;
				// Scale 0.6 is applied to the instance's x and y, and Component uses the same
				// scale to size the clipping rectangle.
				float scale = this.scale;
				hpBarGameObject.transform.localPosition = new Vector3(0, this.hpBar.offsetY, 0);
				hpBarGameObject.transform.localScale = new Vector3(scale, scale, 1);
				
				// The prefab must contain a child named HP, because the component lookup is made
				// on the result of FindChild.
				HPSprite = hpBarGameObject.transform.FindChild("HP").GetComponentInChildren<EzPackedSprite>();
				
				Layer.ChangeLayersRecursively(hpBarGameObject.transform, this.hpBar.agent.gameObject.layer);
			}
			
			private float scale = 0.6f;
			private static UnityEngine.Object resource = null;
			private GameObject hpBarGameObject = null;
			
			public void Destroy()
			{
				// Clearing hpBarGameObject makes a repeated Destroy return here without destroying
				// anything again.
				if(null == hpBarGameObject)
					return;
				
				UnityEngine.Object.Destroy(hpBarGameObject);
				hpBarGameObject = null;
				
				UnityEngine.Object.Destroy(GameObject);
			}
			
			private EzPackedSprite HPSprite = null;
			
			private class Component : NBase.ALogicObjectComponent2<HPBarObject>
			{
				private EzRect3D clippingRect = null;
				private Rect rect;
				private bool isReady = false;
				
				/// <summary>
				/// accum counts the seconds spent in the current slide, and pos holds the fill at
				/// which that slide started.
				/// </summary>
				private float accum = 0;
				private float duration = 0.3f;
				private float pos = 1;
				private float width = 0;
				private float height = 0;
				private float leftX = 0;
				private float bottomY = 0;
				private float extentX = 0;
				private float extentY = 0;
				private float value = 0;
				
				public Component()
				{
				}
				
				public override void Start()
				{
					isReady = true;
					leftX = LogicObject.HPSprite.TopLeft.x;
					bottomY = LogicObject.HPSprite.BottomRight.y;
					width = LogicObject.HPSprite.width;
					height = LogicObject.HPSprite.height;
					
					// The extents are half the sprite size after scaling; for example, a width of
					// 100 gives an extentX of 30.
					extentX = (LogicObject.HPSprite.width * 0.5f) * LogicObject.scale;
					extentY = (LogicObject.HPSprite.height * 0.5f) * LogicObject.scale;
					
					rect = new Rect((leftX + LogicObject.hpBar.agent.transform.position.x) * LogicObject.scale- extentX,
						(bottomY + LogicObject.hpBar.agent.transform.position.y) * LogicObject.scale - extentY + LogicObject.hpBar.offsetY,
						LogicObject.HPSprite.width * LogicObject.scale, LogicObject.HPSprite.height * LogicObject.scale);
					clippingRect = new EzRect3D(rect);
					LogicObject.HPSprite.ClippingRect = clippingRect;
				}
				
				public override void OnDestroy()
				{
				}
				
				public override void Update()
				{
					if(null == LogicObject.HPSprite)
						return;
					
					float checkRectX = LogicObject.hpBar.agent.transform.position.x - extentX;
					float checkRectY = LogicObject.hpBar.agent.transform.position.y - extentY + LogicObject.hpBar.offsetY;
					// The clipping rectangle is rebuilt only when the agent's position gives a new
					// corner, not on every frame.
					if(checkRectX != rect.x || checkRectY != rect.y)
					{
						rect.x = LogicObject.hpBar.agent.transform.position.x - extentX;
						rect.y = LogicObject.hpBar.agent.transform.position.y - extentY + LogicObject.hpBar.offsetY;
						clippingRect.FromRect(rect);
						LogicObject.HPSprite.ClippingRect = clippingRect;
					}
					
					
					if(false == isReady)
						return;
					
					if(LogicObject.hpBar.Sliding)
						Slide();
				}
				
				private void Slide()
				{
					accum += Time.deltaTime;
					// Example: with pos 1, newPos 0.5 and accum 0.15, value is 0.75, and a sprite
					// width of 100 at scale 0.6 clips to 45. Mathf.Lerp clamps t to 0..1, so
					// overshooting accum ends exactly at the target.
					value = Mathf.Lerp(pos, LogicObject.hpBar.newPos, accum / duration);
					
					float checkwidth = LogicObject.HPSprite.width * value * LogicObject.scale;
					if(checkwidth != rect.width)
					{
						rect.width = LogicObject.HPSprite.width * value * LogicObject.scale;
						clippingRect.FromRect(rect);
						LogicObject.HPSprite.ClippingRect = clippingRect;
					}
					
					// When the slide ends, accum resets and the reached target becomes pos, the
					// start of the next slide.
					if(accum > duration)
					{
						accum = 0;
						LogicObject.hpBar.Sliding = false;
						pos = LogicObject.hpBar.newPos;
					}
				}
			}
		}
	}
}
