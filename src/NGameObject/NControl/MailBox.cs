/*
 * Drives the mailbox window. It shows account and character mail counts, finds and clears rows in
 * the mail list, and switches between the empty-list view and the receive-all buttons. Each frame,
 * LateUpdate checks the server clock. When the Seconds part of the time since its last pass is 1
 * or more, it removes expired rows from the list and drops expired entries from the account and
 * character mail trees. It then rewrites the counts and finishes with BlankObjectRefresh.
 */
using static Logic.NFeature.NProperty.Mail;
using System;
using System.Collections.Generic;
using UnityEngine;
using UIBase.NComponent.NList;
using UIBase.NObject.NList;
using NGameObject.NControl.NMail;

namespace NGameObject.NControl {

	public class MailBox : IControl {

		public UIBase.NComponent.CUIButton CloseButton;

		public UIBase.NComponent.CUITab Tab;

		public Logic.NFeature.NProperty.Mail.MailType eTabType { get; set; }

		//계정개수
		public GameObject AccountCountBasicBox;
		public GameObject AccountCountActiveBox;

		public UIBase.NComponent.CUIText TextAccountCountBasic;
		public UIBase.NComponent.CUIText TextAccountCountActive;


		//캐릭터개수
		public GameObject CharacterCountBasicBox;
		public GameObject CharacterCountActiveBox;

		public UIBase.NComponent.CUIText TextCharacterCountBasic;
		public UIBase.NComponent.CUIText TextCharacterCountActive;

		//리스트
		public UIBase.NComponent.CUIListNew MailList;

		//빈파일
		public GameObject BlankObject;

		//메일 라인
		public GameObject BottomLine;

		//모두받기
		public UIBase.NComponent.CUIButton BtnReceiveAllEnable;
		public GameObject BtnReceiveAllDisable;

		public ReceiveEffectUpdater ReceiveEffectUpdater;

		// 받기 애니메이션의 inputblock
		public GameObject ReceiveAnimInputBlock;

		public UIBase.NComponent.CUIPackedSprite ReceiveEffect;
		public UIBase.NComponent.CUIPackedSprite ReceiveAllEffect;

		public bool isRewardAll = false;
		public bool receivingReward = false;

		public int RewardAllSendCount;
		public Dictionary<long, MailItem> dicReward = new Dictionary<long, MailItem>();
		/// <summary>
		/// Registers CloseButton so the back key closes the mailbox.
		/// </summary>
		public override void SetBackButton() {

			StackBackButton.Push(CloseButton);
		}

		public override void SetTutorial() {
		}

        /// <summary>
        /// mailNo를 찾고 그에 해당되는 MailItem을 리턴함.
        /// </summary>
        /// <param name="mailNo"></param>
        /// <returns></returns>
        public MailItem SearchMail(long mailNo)
        {
            // Scans the rows in order and returns the first one whose MailNo matches, or null when
            // no row matches.
            MailItem rtnItem = null;

            //전부 돌면서....
            for (int i = 0; i < this.MailList.ListItem.Count; ++i)
            {
                MailItem item = MailList.ListItem[i].Item as MailItem;
                
                if (item.MailNo.Equals(mailNo))
                {
                    rtnItem = item;
                    break;
                }
            }

            return rtnItem;
        }

		public void SetAccountCountText(int count) {
			// The basic and active boxes share one flag, so a count of 0 hides both while the text
			// is still set to 0.
			bool isActive = count == 0 ? false : true;
			AccountCountBasicBox.SetActive(isActive);
			AccountCountActiveBox.SetActive(isActive);

			TextAccountCountBasic.SetText(count.ToString());
			TextAccountCountActive.SetText(count.ToString());
		}

		public void SetCharacterCountText(int count) {

			// Same rule as SetAccountCountText, applied to the character mail boxes.
			bool isActive = count == 0 ? false : true;
			CharacterCountBasicBox.SetActive(isActive);
			CharacterCountActiveBox.SetActive(isActive);

			TextCharacterCountBasic.SetText(count.ToString());
			TextCharacterCountActive.SetText(count.ToString());
		}

		public void MailListRemoveAll() {

			// The count is taken once and slot 0 is removed on each pass, because each removal
			// shifts the rest down; the row leaves the list before its GameObject is destroyed.
			int len = MailList.ListItem.Count;
			for (int i = 0; i < len; ++i) {
				ListItem item = MailList.ListItem[0];
				UIListItem data = item.Item;

				MailList.ListItem.Remove(item);
				UnityEngine.GameObject.Destroy(data.gameObject);
			}

		}

		/// <summary>
		/// 받을 사연이 없으면(리스트가 비어 있으면) 빈페이지와 받기버튼을 Enable/Disable해줌
		/// </summary>
		public void BlankObjectRefresh() {
			if (MailList.ListItem.Count == 0) {
				BlankObject.SetActive(true);
				BottomLine.SetActive(false);
				BtnReceiveAllEnable.gameObject.SetActive(false);
				BtnReceiveAllDisable.gameObject.SetActive(true);
			} else {
				BlankObject.SetActive(false);
				BottomLine.SetActive(true);
				BtnReceiveAllEnable.gameObject.SetActive(true);
				BtnReceiveAllDisable.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Time of the last expiry pass, compared with the server clock's LocalTime in LateUpdate.
		/// </summary>
		private DateTime lastUpdateTime = DateTime.MinValue;
		void LateUpdate() {
			TimeSpan deltaTime = Swift.Infra.Clock.Static.ServerTime.LocalTime() - lastUpdateTime;

			if (deltaTime.Seconds >= 1) {
				lastUpdateTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
				// 만료 확인
				int i = 0;
				for (int j = 0, jCount = MailList.ListItem.Count; j < jCount; j++) {
					ListItem item = MailList.ListItem[i];
					MailItem mailItem = item.Item as MailItem;

					if (mailItem.EndTime > Swift.Infra.Clock.Static.ServerTime.LocalTime())
						i++;
					else {
						MailList.ListItem.Remove(item);
						UnityEngine.GameObject.Destroy(mailItem.gameObject);
						
					}
				}
				// Sort runs after every pass, even when no row was removed.
				MailList.Sort();

				// 계정 우편함 만료 확인
				List<Data> expireList = new List<Data>();
				foreach (KeyValuePair<long, Data> nKey in Logic.Static.Entity.Account.Mail.DataTree) {
					Data mailData = nKey.Value;

					// An entry counts as expired once its ExpireTime is at or before the current
					// local time.
					if (mailData.ExpireTime > Swift.Infra.Clock.Static.ServerTime.LocalTime())
						continue;
					else {
						expireList.Add(nKey.Value);
					}
				}
				foreach (Data expiredMail in expireList) {
					Logic.Static.Entity.Account.Mail.DataTree.Remove(expiredMail.MailNo);
					// MailCount is re-read from the tree size, and the account count text is only
					// rewritten when at least one entry expired.
					Logic.Static.Entity.Account.Mail.MailCount = Logic.Static.Entity.Account.Mail.DataTree.Count;
					SetAccountCountText(Logic.Static.Entity.Account.Mail.MailCount);
				} 
				// The same list is reused for the character tree, so it is cleared first.
				expireList.Clear();

				// 캐릭터 우편함 만료 확인
				foreach (KeyValuePair<long, Data> nKey in Logic.Static.Entity.User.Mail.DataTree) {
					Data mailData = nKey.Value;

					if (mailData.ExpireTime > Swift.Infra.Clock.Static.ServerTime.LocalTime())
						continue;
					else {
						expireList.Add(nKey.Value);
					}
				}
				foreach (Data expiredMail in expireList) {
					// Same removal and count update as for the account tree, applied to the
					// character tree.
					Logic.Static.Entity.User.Mail.DataTree.Remove(expiredMail.MailNo);
					Logic.Static.Entity.User.Mail.MailCount = Logic.Static.Entity.User.Mail.DataTree.Count;
					SetCharacterCountText(Logic.Static.Entity.User.Mail.MailCount);
				} 

				// Runs after both trees are pruned, so the empty view reflects the rows removed in
				// this pass.
				BlankObjectRefresh();
			}
		}
	}
}
