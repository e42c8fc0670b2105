/*
 * Mini dungeon result popup control, with a tab between the current run group and the best run
 * group. It holds the current run's kill, exp, money, damage and death count texts, item icons
 * with count texts, and a BestRecord list for the best tab. ETab tracks the chosen tab. BtnConfirm
 * is pushed on the back-button stack, and tutorial setup does nothing.
 */
using System.Collections.Generic;
using NGameObject.NObject;
using NGameObject.NControl.NMiniDungeon.NResultPopup;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NMiniDungeon
{
	public class NewResultPopup : IControl
	{
		[HideInInspector]
		public enum ETab
		{
			Current = 0,
			Best,
		}

		[HideInInspector]
		public ETab eTabType { get; set; }
    
		/// <summary>
		/// 상단 Tab
		/// </summary>
		public CUITab Tab;

		/// <summary>
		/// 현재런
		/// </summary>
		public GameObject CurrentGroup;
        
		/// <summary>
		/// 최고런
		/// </summary>
		public GameObject BestGroup;

		public CUIButton BtnConfirm;

		public CUIText TextKillCount;

		public CUIText TextExp;

		public CUIText TextMoney;

		public CUIText TextDamage;

		public CUIText TextDeadCount;
		
		public List<GameObject> ItemIconList;

		public List<CUIText> ItemCountList;

		public List<BestRecord> BestRecordList;

	    public override void SetBackButton()
	    {
	        StackBackButton.Push(BtnConfirm);
	    }

	    public override void SetTutorial()
	    {
	    }
	}
}
