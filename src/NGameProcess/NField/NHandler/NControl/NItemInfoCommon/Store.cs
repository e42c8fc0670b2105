namespace NGameProcess.NField.NHandler.NControl.NItemInfoCommon
{
	/// <summary>
	/// Store button of the item info popup: the focused bag item goes to storage, one unit at once
	/// or through the count pad that the box info popup's store button opens.
	/// </summary>
	public class Store : NBoxInfoPopup.InfoPopupStore, NBase.NObject.IHandler
	{
		public new void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Logic.NFeature.Item item = field.ItemInfoPopup.FocusItem;
			if (item == null)
				return;

			if (!item.Base.Flyweight.Storage)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Storage_ImpossibleItem");
				return;
			}

			if (item.Normal == null)
			{
				Logic.NPerform.NGame.NItem.CQ_MoveFromBagToStorage.Send(item, 1);
				return;
			}

			if (field.StoragePopup == null)
			{
				field.StoragePopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.StoragePopup>.Load(LoadComplete);
				field.StoragePopup.FocusItem = item;
			}
		}
	}
}
