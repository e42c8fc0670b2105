/*
 * Works the same way as the random box result retry, but reads the royal style result popup. If
 * the retry object is active, the retry fail popup opens; otherwise the check popup opens for the
 * stored next box item, if one exists.
 */
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NRandomBoxPopup.RoyalStyleResult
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
			if (field.RoyalStyleResultPopup.Control.RetryButton.Basic.activeSelf)
			{
				RandomBox.OpenRetryFailPopup();
				return;
			}
			if (field.RoyalStyleResultPopup.NextUseRandomBoxItem == null)
			{
				return;
			}
			RandomBox.OpenCheckPopup(field.RoyalStyleResultPopup.NextUseRandomBoxItem);
		}
	}
}
