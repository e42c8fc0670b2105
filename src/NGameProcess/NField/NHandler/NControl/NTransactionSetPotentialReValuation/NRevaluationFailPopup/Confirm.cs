/*
 * Hands the release of the revaluation failure notice's confirm button to RetryFailPopup.Confirm
 * and ignores every other input event.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NRevaluationFailPopup
{
	/// <summary>
	/// Confirm: closes the failure notice.
	/// </summary>
	public class Confirm : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameProcess.NField.NFunction.PotentialRetry.RetryFailPopup.Confirm();
		}
	}
}
