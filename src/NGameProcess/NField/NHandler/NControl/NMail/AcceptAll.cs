/*
 * On release, claims every mail listed in the mailbox. For each list item it sends CQ_Accept, adds
 * the mail to dicReward and counts the send in RewardAllSendCount; afterwards it resets the list
 * scroll and re-sorts the list. Like the single accept handler, it does not start while dicReward
 * is non-empty.
 */
using System;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using Logic.NEvent;
using Logic.NPerform.NGame.NMail;
using Common;
namespace NGameProcess.NField.NHandler.NControl.NMail
{
	public class AcceptAll : IHandler
	{
		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			var mailBox = NGameObject.NObject.Static.Instance.Field.MailBox.Control;
			if (0 != mailBox.dicReward.Count)
				return; ;

			mailBox.receivingReward = true;
			mailBox.isRewardAll = true;
			// The counter starts at 0 and ends equal to the number of list items. For example,
			// with 3 mails it ends at 3.
			mailBox.RewardAllSendCount = 0;

			foreach (ListItem item in mailBox.MailList.ListItem)
			{
				var mailItem = item.Item as NGameObject.NControl.NMail.MailItem;

				bool isAccountMail = mailItem.IsAccountMail;
				// Account-mail status is widened from the stored mail data: a nonzero
				// AccountMailCharNo marks the mail as account mail.
				if( false == isAccountMail )
				{
					Logic.NFeature.NProperty.Mail.Data data = null;
					Logic.Static.Entity.User.Mail.DataTree.TryGetValue(mailItem.MailNo, out data);
					if (null != data && 0 != data.AccountMailCharNo)
						isAccountMail = true;
				}
				     
				CQ_Accept.Send(mailItem.MailNo, isAccountMail);
				mailBox.dicReward.Add(mailItem.MailNo , mailItem);
				mailBox.RewardAllSendCount ++;
			}

			// The spring is disabled before ResetPosition, and sorting follows the reset.
			mailBox.MailList.ScrollView.DisableSpring();
			mailBox.MailList.ResetPosition();

			mailBox.MailList.Sort();
		}
	}
}
