/*
 * Holds an active flag and a Twinkle MonoBehaviour that flashes an agent's sprites. Twinkle's
 * Start coroutine switches all four sprite sort groups between two greys every 0.07 s until
 * endCoroutine is set. The static SetAlpha changes only each sprite's alpha, while SetColor
 * replaces its whole colour.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NObject.NField.NAgent
{
	using SpritePair = NGameObject.NObject.Creature.Animation.Sort.SpritePair;
	public class Invincible
	{
		bool active;
		
		public bool IsTwinkle { get; set; }
		public bool IsFromUpdater { get; set; }
		
		public Twinkle twinkle;
		
		public Agent Agent { get; set; }
		
		public bool Active
		{
			get { return this.active; }
			set 
			{
				this.active = value;
			}
		}
		
		public class Twinkle : MonoBehaviour
		{
			public Agent agent = null;
			public bool endCoroutine = false;
			
			/// <summary>
			/// Keeps each sprite's RGB and replaces only alpha, unlike SetColor.
			/// </summary>
			public static void SetAlpha(Agent agent, float alpha)
			{
				foreach(SpritePair pair in agent.Creature.SortAction.SpriteObjectList)
				{
					Color color = pair.Object.color;
					color.a = alpha;
					pair.Object.SetColor(color);
				}
				

				foreach(SpritePair pair in agent.Creature.SortDefault.SpriteObjectList)
				{
					Color color = pair.Object.color;
					color.a = alpha;
					pair.Object.SetColor(color);
				}

				foreach(SpritePair pair in agent.Creature.SortFace.SpriteObjectList)
				{
					Color color = pair.Object.color;
					color.a = alpha;
					pair.Object.SetColor(color);
				}

				foreach(SpritePair pair in agent.Creature.SortFront.SpriteObjectList)
				{
					Color color = pair.Object.color;
					color.a = alpha;
					pair.Object.SetColor(color);
				}
			}
			
			public static void SetColor(Agent agent, Color color)
			{
				foreach(SpritePair pair in agent.Creature.SortAction.SpriteObjectList)
				{
					pair.Object.SetColor(color);
				}

				foreach(SpritePair pair in agent.Creature.SortDefault.SpriteObjectList)
				{
					pair.Object.SetColor(color);
				}

				foreach(SpritePair pair in agent.Creature.SortFace.SpriteObjectList)
				{
					pair.Object.SetColor(color);
				}

				foreach(SpritePair pair in agent.Creature.SortFront.SpriteObjectList)
				{
					pair.Object.SetColor(color);
				}
			}
			
			/// <summary>
			/// Unity runs Start as a coroutine because it returns IEnumerator. agent has to be
			/// assigned before Start runs, because SetColor reads agent.Creature.
			/// </summary>
			private global::System.Collections.IEnumerator Start()
			{
				while(true)
				{
					// The flag is checked before each colour change, so setting it stops the
					// flashing within 0.07 s. The last grey stays on the sprites until something
					// sets their colour again.
					if(true == this.endCoroutine)
					{
						yield break;
					}
					
					Invincible.Twinkle.SetColor(this.agent, new Color(0.5f, 0.5f, 0.5f));
					yield return new WaitForSeconds(0.07f);
					
					if(true == this.endCoroutine)
					{
						yield break;
					}
					
					Invincible.Twinkle.SetColor(this.agent, new Color(0.8f, 0.8f, 0.8f));
					yield return new WaitForSeconds(0.07f);
				}
			}
		}
	}
}
