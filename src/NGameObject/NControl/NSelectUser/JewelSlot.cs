/*
 * Holds On, Off and Lock objects, a button for each, and a stroke effect sprite, with no logic.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NSelectUser
{
	public class JewelSlot : MonoBehaviour 
	{
		public GameObject On;
		public GameObject Off;
		public GameObject Lock;	
		public UISprite EffectStroke;
		
		public CUIButton btn_On;
		public CUIButton btn_Off;
		public CUIButton btn_Lock;		
	}
}
