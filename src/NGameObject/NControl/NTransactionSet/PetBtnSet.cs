/*
 * One pet button with a small state machine. Each state method first calls BtnInit to reset every
 * visual, then turns on one StateList entry and whatever that state needs, and records the state
 * in BtnState. StateList is used by index (0 idle, 1 active, 2 deactivated), so it needs at least
 * three entries.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NGameObject.NControl.NTransactionSet
{
	public class PetBtnSet : MonoBehaviour 
	{
		public enum EState
		{
			None = 0,
			Idle,
			Activate,
			Deactivate,
		}
		public static readonly string EMPTY_ICON = "blank64";
		public static readonly string EMPTY_ICON2 = "Blank";
		const string ROOT = "DynamicTexture/SkillShopIcon/";
		public GameObject BtnLabel;
		public GameObject ItemLock;
		public UIBase.NComponent.CUIDynamicTexture SkillIcon;
		public UIBase.NComponent.CUIItemIcon ItemIcon;
		public GameObject FeverIcon;
		public List<GameObject> StateList = new List<GameObject>();
		public int btnIndex;
		public UIBase.NComponent.CUIButton BtnMy;
		public EState BtnState;
		
		/// <summary>
		/// Hides every state object, the label and the lock, puts blank icons in both the item and
		/// skill slots, and sets the state to None. FeverIcon is optional and is skipped when not
		/// assigned.
		/// </summary>
		public void BtnInit()
		{
			for(int i = 0; i< StateList.Count; i++)
			{
				StateList[i].SetActive(false);
			}
			
			BtnLabel.SetActive(false);
			ItemLock.SetActive(false);
			ItemIcon.SetSpriteCustomSize( EMPTY_ICON2, 2 );
			SkillIcon.SetTexture( "DynamicTexture/SkillShopIcon/" + EMPTY_ICON);
			if( null != FeverIcon )
				FeverIcon.SetActive(false);	
			BtnState = EState.None;
		}
		
		public void BtnIdle()
		{
			BtnInit();
			StateList[0].SetActive(true);
			BtnLabel.SetActive(true);
			BtnState = EState.Idle;
		}
		
		/// <summary>
		/// Item and skill activation differ only in which icon receives the name. The other icon
		/// stays blank from BtnInit.
		/// </summary>
		public void BtnActivateItem( string iconName )
		{
			BtnInit();
			StateList[1].SetActive(true);
			ItemIcon.SetSpriteCustomSize( iconName, 2 );
			BtnState = EState.Activate;
		}
		
		public void BtnActivateSkill( string iconName )
		{
			BtnInit();
			StateList[1].SetActive(true);
			SkillIcon.SetTexture( ROOT + iconName);
			BtnState = EState.Activate;
		}
		
		public void BtnActivateFever()
		{
			BtnInit();
			StateList[1].SetActive(true);
			if( null != FeverIcon )
				FeverIcon.SetActive(true);
			BtnState = EState.Activate;
		}
		
		public void BtnDeactivate()
		{
			BtnInit();
			StateList[2].SetActive(true);
			BtnLabel.SetActive(true);
			BtnState = EState.Deactivate;
		}
		
		/// <summary>
		/// Same as BtnDeactivate, with the lock overlay shown as well.
		/// </summary>
		public void BtnDeactivateLock()
		{
			BtnInit();
			StateList[2].SetActive(true);
			BtnLabel.SetActive(true);
			ItemLock.SetActive(true);
			BtnState = EState.Deactivate;
		}
	}
}
