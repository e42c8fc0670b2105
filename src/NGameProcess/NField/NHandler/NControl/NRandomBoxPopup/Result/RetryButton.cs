/*
 * If the result popup's retry object is active, the retry fail popup opens. Otherwise the check
 * popup opens for the next random box item stored on the result popup, or nothing happens when
 * there is none.
 */
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NRandomBoxPopup.Result
{
	public class RetryButton : NBase.NObject.IHandler
	{
		public RetryButton()
		{
		}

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
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.RandomBoxResultPopup.Control.RetryButton.Basic.activeSelf)
			{
				RandomBox.OpenRetryFailPopup();
				return;
			}
			if (field.RandomBoxResultPopup.NextUseRandomBoxItem == null)
			{
				return;
			}
			RandomBox.OpenCheckPopup(field.RandomBoxResultPopup.NextUseRandomBoxItem);
		}
	}
}
