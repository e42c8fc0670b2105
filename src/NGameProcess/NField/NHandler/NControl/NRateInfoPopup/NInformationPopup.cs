/*
 * Drives the item rate information popup, which has a normal tab and a special tab, each listing
 * rate entries from the popup's rate flyweight. The two tab handlers mirror each other. Each one
 * hides the other tab, swaps which disable button is active, empties the list and refills it from
 * its own tree. Every row shows localized grade, class and transaction texts, the level and a
 * percentage rate. Closing unloads the popup and clears the field reference.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NRateInfoPopup
{
	public class CloseButton : NBase.NObject.IHandler
	{
		public void		OnDown()	{}
		public void		OnLongDown()	{}
		public void		OnHover()	{}
		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.RateInfoPopup>.Unload(field.RateInfoPopup);
			field.RateInfoPopup = null;
		}
	}
	public class NormalTabDisableButton : NBase.NObject.IHandler
	{
		public void		OnDown()	{}
		public void		OnLongDown()	{}
		public void		OnHover()	{}
		public void OnUp()
		{
			// The button of the tab being opened is disabled and the other tab's button enabled,
			// so only the hidden tab can be chosen next.
			var field = NGameObject.NObject.Static.Instance.Field;			
			field.RateInfoPopup.Control.SpecialTab.SetActive(false);
			field.RateInfoPopup.Control.NormalTabDisableButton.Disable();
			
			field.RateInfoPopup.Control.NormalTab.SetActive(true);
			field.RateInfoPopup.Control.SpecialTabDisableButton.Enable();
			
			// The list is emptied first so rows from the previously shown tab do not remain.
			field.RateInfoPopup.Control.ItemList.RemoveAll();
			
			var rateFlyweight = field.RateInfoPopup.RateInfoFlyweight;
			foreach (var info in rateFlyweight.NormalSubInfoTree)
			{
				var		data			= new UIBase.NComponent.NList.ListItem();
				var		listItem		= field.RateInfoPopup.Control.ItemList.Add(data, true);
				var		listItemNode	= listItem as NGameObject.NControl.RateInfoPopupListItem;
				// The count is read after Add, so rows alternate. The first row (count 1) keeps
				// its sprite, the second (count 2) gets the blank sprite, and so on.
				var addPopupListIndex = field.RateInfoPopup.Control.ItemList.Count % 2;
				if (addPopupListIndex == 0)
				{
					listItemNode.SetBlankSprite();
				}
				
				var subInfo = info.Value;
				
				var itemText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(subInfo.Grade.Value);
				listItemNode.ItemText.SetText("[777777]" + itemText, false);
				
				var classText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(subInfo.Class.Value);
				listItemNode.ClassText.SetText("[777777]" + classText, false);
				
				listItemNode.LevelText.SetText("[777777]" + subInfo.Level.Value, false);
				
				var transactionText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(subInfo.TransactionInfo.Value);
				listItemNode.TransactionText.SetText("[777777]" + transactionText, false);
				
				// The stored rate is in ten-thousandths, so a value of 1234 becomes 0.1234 and is
				// formatted with two decimals as 12.34 percent.
				var rate = subInfo.Rate.Value * 0.0001f;
				var rateText = string.Format("{0:P2}", rate);
				listItemNode.RateText.SetText("[777777]" + rateText, false);
			}
		}
	}
	public class SpecialTabDisableButton : NBase.NObject.IHandler
	{
		public void		OnDown()	{}
		public void		OnLongDown()	{}
		public void		OnHover()	{}
		public void OnUp()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			field.RateInfoPopup.Control.NormalTab.SetActive(false);
			field.RateInfoPopup.Control.SpecialTabDisableButton.Disable();

			field.RateInfoPopup.Control.SpecialTab.SetActive(true);
			field.RateInfoPopup.Control.NormalTabDisableButton.Enable();
			
			// These are the same steps as the normal tab, with the two tabs' roles swapped and
			// rows taken from the special tree.
			field.RateInfoPopup.Control.ItemList.RemoveAll();
			
			var rateFlyweight = field.RateInfoPopup.RateInfoFlyweight;
			foreach (var info in rateFlyweight.SpecialSubInfoTree)
			{
				var		data			= new UIBase.NComponent.NList.ListItem();
				var		listItem		= field.RateInfoPopup.Control.ItemList.Add(data, true);
				var		listItemNode	= listItem as NGameObject.NControl.RateInfoPopupListItem;
				var addPopupListIndex = field.RateInfoPopup.Control.ItemList.Count % 2;
				if (addPopupListIndex == 0)
				{
					listItemNode.SetBlankSprite();
				}
				
				var subInfo = info.Value;
				
				var itemText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(subInfo.Grade.Value);
				listItemNode.ItemText.SetText("[777777]" + itemText, false);
				
				var classText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(subInfo.Class.Value);
				listItemNode.ClassText.SetText("[777777]" + classText, false);
				
				listItemNode.LevelText.SetText("[777777]" + subInfo.Level.Value, false);
				
				var transactionText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(subInfo.TransactionInfo.Value);
				listItemNode.TransactionText.SetText("[777777]" + transactionText, false);
				
				var rate = subInfo.Rate.Value * 0.0001f;
				var rateText = string.Format("{0:P2}", rate);
				listItemNode.RateText.SetText("[777777]" + rateText, false);
			}
		}
	}
}
