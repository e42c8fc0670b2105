/*
 * Control for the level reward popup. It holds two parallel label sets for the normal and limit
 * frames, sprite names for the title icon and buttons, and a list of crystal items. It can find a
 * crystal item by table index or empty the list, destroying each item's GameObject.
 */
using System;
using System.Collections.Generic;

using UIBase;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using UIBase.NObject.NList;
using UnityEngine;

using NGameObject.NControl.NLevelRewardPopup;

using NLogic = Logic.Static;

using NBase.NObject.NFlyweight;
using NBase.NObject;

namespace NGameObject.NControl
{
	public class LevelRewardPopup : IControl
    {
		public string TitleIconDefault = "tip-text-android";
		public string TitleIconDollar = "tip-text-ios";
		public string BtnBasicDefault = "receive-button-02";
		public string BtnBasicSuccess = "button-01";
		public string BtnBuyAciveDefault = "pay-button-02";
		public string BtnBuyAciveDollar = "pay-button-01";

		public GameObject	FrameTextureNormal;		//레벨보상 프레임 이미지(기존)
		public GameObject	FrameTextureLimit;		//레벨보상 프레임 이미지(전직)
		public CUISprite 	TitleIcon;				//컬러별로 아이콘 조정 하기 위한 아이콘(둘다 한장으로 교체 가능)
		//기존 레이블 개체
		public GameObject	LevelItem;
		public CUIText		TextLevelGoal;
		public CUISprite	LevelIcon;
		public CUIText		TextLevelReward;
		//전직 레이블 개체
		public GameObject	LevelItemLimit;
		public CUIText		TextLevelGoalLimit;
		public CUISprite	LevelIconLimit;
		public CUIText		TextLevelRewardLimit;

		public CUIButton BtnLevelReward;
		public CUIListNew CrystalList;
		public CUIButton BtnClose;
		public CUIButton BtnBuy;
		public CUIButton BtnDetail;

		/// <summary>
		/// Scans CrystalList in order and returns the first item whose TableIndex equals
		/// tableIndex. It returns null when the list or its items are null or nothing matches.
		/// Every entry is cast to LevelRewardCrystalItem.
		/// </summary>
		public NLevelRewardPopup.LevelRewardCrystalItem SerachCrystalItem(int tableIndex)
        {
			LevelRewardCrystalItem crystalItem = null;

			if (null != this.CrystalList && null != this.CrystalList.ListItem)
			{
				for (int index = 0; index < this.CrystalList.ListItem.Count; index++)
				{
					LevelRewardCrystalItem subCrystalItem = this.CrystalList.ListItem[index].Item as LevelRewardCrystalItem;

					if (true == subCrystalItem.TableIndex.Equals(tableIndex))
					{
						crystalItem = subCrystalItem;
						break;
					}
				}
			}

			return crystalItem;
        }

		public void RemoveListItemAll()
        {
			if (null == this.CrystalList || null == this.CrystalList.ListItem)
			{
				return;
			}

			// Walks from the last index down so that removing an entry never shifts one still to
			// be visited. With 3 items it removes indices 2, 1, then 0.
			for (int index = this.CrystalList.ListItem.Count - 1; 0 <= index; index--)
			{
				ListItem subListItem = this.CrystalList.ListItem[index];
				UIListItem subUIListItem = subListItem.Item;

				this.CrystalList.ListItem.Remove(subListItem);
				// DestroyImmediate removes the item's GameObject at once, not at the end of the
				// frame, so it is already gone for any code that runs after this method.
				GameObject.DestroyImmediate(subUIListItem.gameObject);
				subUIListItem = null;
			}

			this.CrystalList.ListItem.Clear();
		}

		public override void SetBackButton()
		{		
			StackBackButton.Push(this.BtnClose);
		}
    }
}
