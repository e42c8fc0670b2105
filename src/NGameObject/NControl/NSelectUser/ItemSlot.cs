/*
 * Shows an item icon in a slot or an empty state. SetIcon with a non-empty name draws the icon at
 * IconRatio and shows Enable instead of Disable. An empty name goes to Clear, which reverses both
 * objects and clears the icon.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NSelectUser
{
	public class ItemSlot : MonoBehaviour 
	{
		public GameObject Enable;
		public GameObject Disable;
		public CUISprite Icon;
		public int IconRatio;
		public CUIText Level;
		public CUIText Name;
		public CUIText Stat1;
		public CUIText Stat2;
		public CUIText Stat3;
		public CUIText Stat4;
		
		bool isEnable = false;
		
		public void SetIcon(string itemName)
		{
			// itemName must not be null, because calling Equals on a null reference throws.
			if (itemName.Equals(string.Empty))
			{
				Clear();
				return;
			}
			Icon.SetSpriteCustomSize( itemName, IconRatio );
			
			isEnable = true;
			Enable.SetActive(isEnable);
			Disable.SetActive(!isEnable);
		}
		
		public void Clear()
		{
			isEnable = false;
			Enable.SetActive(isEnable);
			Disable.SetActive(!isEnable);			
			Icon.Clear();	
		}
	}
}
