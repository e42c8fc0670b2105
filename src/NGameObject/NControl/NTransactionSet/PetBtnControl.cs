/*
 * Holds references for the pet button panel: the two upgrade buttons, the level, name and exp
 * groups, a list of PetBtnSet buttons, and the pet's stat labels. It has no behaviour of its own.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NGameObject.NControl.NTransactionSet
{
	public class PetBtnControl : MonoBehaviour 
	{
		public enum EBtnType
		{
			Pet = 0,
			Acc,
			Buff_1,
			Buff_2,
			Buff_Item,
			Fever,
		}
		
		public UIBase.NComponent.CUIButton BtnPetUpgrade;
		public UIBase.NComponent.CUIButton BtnEquipUpgrade;
		
		public GameObject LV;
		public GameObject Name;
		public GameObject Exp;
		
		public List<PetBtnSet> BtnList = new List<PetBtnSet>();

		public UIBase.NComponent.CUIText PetNum;
		public UIBase.NComponent.CUIText PetLV;
		public UIBase.NComponent.CUIText PetName;
		public UIBase.NComponent.CUIText PetExp;
		public UIBase.NComponent.CUIText PetTime;
		public UIBase.NComponent.CUIText PetATT;
		public UIBase.NComponent.CUIText PetDEF;
		public UIBase.NComponent.CUIText PetHP;
		public UIBase.NComponent.CUIText PetMP;
	}
}
