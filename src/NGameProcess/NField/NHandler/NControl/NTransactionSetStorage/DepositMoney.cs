/*
 * Opens the storage popup's money pad in two steps. On release it starts loading a StoragePopup,
 * with LoadComplete as the callback, and stores the returned popup in the field at once.
 * LoadComplete then sets the popup's type, its money limit and its empty cache. It also wires the
 * ten digit keys and the delete, half, max, confirm and cancel keys, and pushes cancel onto the
 * back button stack.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetStorage
{
	using NGameProcess.NField.NHandler.NControl.NStoragePopup.NMoneyTransaction;
	using EType = NGameObject.NObject.NField.NControl.StoragePopup.EType;

	/// <summary>
	/// Deposit button: opens the money pad of the storage popup for a deposit, capped at what the
	/// bag holds and the storage can still take.
	/// </summary>
	public class DepositMoney : NBase.NObject.IHandler
	{
		/// <summary>
		/// This is virtual so a derived handler can reuse the flow. The limit in LoadComplete
		/// follows it: Deposit takes the possible deposit, and any other type takes the possible
		/// withdrawal.
		/// </summary>
		protected virtual EType Type { get { return EType.Deposit; } }

		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// A popup already loading or open blocks a second one.
			if (field.StoragePopup != null)
				return;

			// The field holds the popup from this point, before LoadComplete runs, and the null
			// check above relies on that.
			field.StoragePopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.StoragePopup>.Load(LoadComplete);
		}

		private void LoadComplete(NGameObject.NObject.NField.NControl.StoragePopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// The loaded control must be the instance this handler stored in the field.
			Swift.Infra.Trace.Assert(objectControl == field.StoragePopup);

			objectControl.SetType(Type);
			objectControl.LimitTransactionMoney = (EType.Deposit == Type) ? NGameProcess.NField.NFunction.Storage.GetPossibleDepositMoney() : NGameProcess.NField.NFunction.Storage.GetPossibleWithdrawalMoney();
			// The cache starts empty, which matches the "0" the pad shows below.
			objectControl.CacheMoney.Clear();
			objectControl.Control.Enable(true);

			NGameObject.NControl.NStoragePopup.MoneyTransaction pad = objectControl.Control.MoneyTransaction;
			pad.gameObject.SetActive(true);
			UIBase.NComponent.CUIButton[] numbers = { pad.Number0Button, pad.Number1Button, pad.Number2Button, pad.Number3Button, pad.Number4Button, pad.Number5Button, pad.Number6Button, pad.Number7Button, pad.Number8Button, pad.Number9Button };
			// Key i gets a NumberKey with its digit as text; for example, Number7Button sends "7",
			// so the array order must follow the digits.
			for (int i = 0; i < numbers.Length; ++i)
				numbers[i].Handler = new NumberKey(i.ToString());
			pad.DeleteButton.Handler = new FunctionKey(FunctionKey.EType.Delete);
			pad.HalfButton.Handler = new FunctionKey(FunctionKey.EType.Half);
			pad.MaxButton.Handler = new FunctionKey(FunctionKey.EType.Max);
			pad.ConfirmButton.Handler = new NStoragePopup.NMoneyTransaction.Confirm();
			pad.CancelButton.Handler = new NStoragePopup.NMoneyTransaction.Cancel();
			pad.MoneyValue.SetText("0", false);
			// With cancel on the back stack, the back action closes the pad the same way as
			// pressing cancel.
			NGameObject.NControl.StackBackButton.Push(pad.CancelButton);
		}
	}
}
