namespace NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup
{
    /// <summary>
    /// Storage expansion started from a ticket item. The popup asks the same question as the
    /// storage's slot button; its confirm sees UseStorageExpandByTicket and spends the ticket
    /// instead of cash.
    /// </summary>
    public static class StorageExpandByTicketInfo
    {
        public static void UseStorageExpandPopupSetting()
        {
            NGameObject.NObject.NField.NControl.StoragePopup storagePopup = NGameObject.NObject.Static.Instance.Field.StoragePopup;
            storagePopup.Control.Enable(true);

            NGameObject.NControl.NStoragePopup.StorageExpansion expansion = storagePopup.Control.StorageExpansion;
            expansion.gameObject.SetActive(true);
            expansion.ConfirmButton.Handler = new NHandler.NControl.NStoragePopup.NStorageExpansion.ExpansionConfirm();
            expansion.CancelButton.Handler = new NHandler.NControl.NStoragePopup.NStorageExpansion.ExpansionCancel();
            NGameObject.NControl.StackBackButton.Push(expansion.CancelButton);
        }
    }
}
