using UnityEngine;

namespace NGameObject.NControl.NSkill
{
	/// <summary>
	/// Holds a sprite for a skill slot effect; the per-frame update does nothing.
	/// </summary>
	public class SkillSlotEffect : MonoBehaviour 
	{
		public UISprite sprite;
		
		void LateUpdate()
		{	
		}		
	}
}
