/*
 * Opens the storage expansion question on release. Nothing happens when a storage popup already
 * exists. When the storage flyweight has no Next step, only the maximum expansion system message
 * appears. Otherwise a StoragePopup is loaded and stored in the field at once, and LoadComplete
 * enables it, shows its expansion part, wires confirm and cancel, and puts cancel on the back
 * button stack.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetStorage
{
	using NGameProcess.NField.NHandler.NControl.NStoragePopup.NStorageExpansion;

	/// <summary>
	/// Slot plus button: opens the storage expansion question, unless the storage is already at
	/// its last step.
	/// </summary>
	public class ExpandSlot : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.StoragePopup != null)
				return;

			// A null Next marks the last expansion step; nothing is loaded then, so the field
			// keeps no popup.
			if (Logic.Static.Entity.User.Storage.Flyweight.Next == null)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("SystemMsg_StorageExpansion_Max");
				return;
			}

			field.StoragePopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.StoragePopup>.Load(LoadComplete);
		}

		private void LoadComplete(NGameObject.NObject.NField.NControl.StoragePopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// The callback must belong to the popup stored in the field by OnUp.
			Swift.Infra.Trace.Assert(objectControl == field.StoragePopup);

			objectControl.Control.Enable(true);
			NGameObject.NControl.NStoragePopup.StorageExpansion expansion = objectControl.Control.StorageExpansion;
			expansion.gameObject.SetActive(true);
			expansion.ConfirmButton.Handler = new ExpansionConfirm();
			expansion.CancelButton.Handler = new ExpansionCancel();
			// Back then closes the question just as the cancel button does.
			NGameObject.NControl.StackBackButton.Push(expansion.CancelButton);
		}
	}
}
