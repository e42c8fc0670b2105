/*
 * On release, claims the reward of one mail. It sends CQ_Accept for the mail in the UI temp key,
 * then records that mail in the mailbox's dicReward map with a send count of one. Nothing is sent
 * while dicReward still holds entries from an earlier request.
 */
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using Logic.NPerform.NGame.NMail;
namespace NGameProcess.NField.NHandler.NControl.NMail
{
	public class Accept : IHandler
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

			if (null == UIBase.NComponent.Static.Instance.Temp)
				return;

			var mailItem = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NMail.MailItem;
			if (null == mailItem)
				return;

			bool isAccountMail = mailItem.IsAccountMail;
			// A mail not flagged as account mail is still sent as account mail when its stored
			// data has a nonzero AccountMailCharNo.
			if (false == isAccountMail)
			{
				Logic.NFeature.NProperty.Mail.Data data = null;
				Logic.Static.Entity.User.Mail.DataTree.TryGetValue(mailItem.MailNo, out data);
				if (null != data && 0 != data.AccountMailCharNo)
					isAccountMail = true;
			}

			CQ_Accept.Send(mailItem.MailNo, isAccountMail);

			// The mailbox state is set after the send, and isRewardAll is false, marking this as a
			// single-mail request.
			mailBox.receivingReward = true;
			mailBox.isRewardAll = false;
			mailBox.dicReward.Add(mailItem.MailNo, mailItem);
			mailBox.RewardAllSendCount = 1;
		}
	}
}
