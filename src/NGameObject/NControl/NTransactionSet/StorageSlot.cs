/*
 * One storage row. Clear resets its icon, count, grade, label, marks and ability display, and
 * SetActive switches between the enabled and disabled sets.
 */
using UnityEngine;
using System.Collections.Generic;
using UIBase.NComponent;
using UIBase.NObject;

namespace NGameObject.NControl.NTransactionSet
{
	public class StorageSlot : ListItem 
	{
		public UIBase.NComponent.CUISprite ItemIcon;
		public UIBase.NComponent.CUISprite Grade;
		public UIBase.NComponent.CUISprite Label;
		public UIBase.NComponent.CUIText ItemCount;
		public UIBase.NComponent.CUIText Upgrade;
		public UIBase.NComponent.CUIText AbilitySingle;
		public UIBase.NComponent.CUISprite AbilitySingleIcon;
		public UIBase.NComponent.CUISprite Potential;
		public GameObject AbilityDouble;
		public List<UIBase.NComponent.CUIText> AbilityDoubleTextList;
		public List<UIBase.NComponent.CUISprite> AbilityDoubleIconList;
		
		public GameObject EnableSet;
		public GameObject DisableSet;
		
		public GameObject SelectMark;
		public GameObject ImpossibleMarkBlack;
		public GameObject UpgradeDestroyed;
		
		/// <summary>
		/// Only forwards to the base Awake.
		/// </summary>
		protected override void Awake ()
		{
			base.Awake ();
		}
		
		public override void Clear ()
		{
			Grade.Disable();
			Label.Disable();

			ItemIcon.Clear();
			ItemCount.SetText( string.Empty );

			SelectMark.SetActive(false);
			
			ImpossibleMarkBlack.SetActive(false);
			Upgrade.Disable();
			AbilitySingle.Disable();
			AbilityDouble.SetActive(false);
			UpgradeDestroyed.SetActive(false);
			Potential.Disable();
		}
		
		/// <summary>
		/// Keeps EnableSet and DisableSet opposite, calling SetActive only when the state differs.
		/// It compares against activeInHierarchy, so under an inactive parent both sets read as
		/// inactive whatever their own flags are.
		/// </summary>
		public void SetActive( bool isActive )
		{
			if(isActive != EnableSet.activeInHierarchy)
				EnableSet.SetActive( isActive );
			
			if(isActive == DisableSet.activeInHierarchy)
				DisableSet.SetActive( !isActive );
		}
	}
}
