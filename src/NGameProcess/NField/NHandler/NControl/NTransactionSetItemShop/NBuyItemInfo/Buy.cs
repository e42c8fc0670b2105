/*
 * Sends a buy request for one shop item when the button is released, unless the buy item info
 * effect is still running.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NBuyItemInfo
{
	public class Buy : NBase.NObject.IHandler
	{
		/// <summary>
		/// The three values given to the constructor are passed unchanged to CQ_BuyItem.Send.
		/// </summary>
		int		shopIndex;
		ushort	index;
		ushort	itemIndex;
		public Buy(int shopIndex, ushort index, ushort itemIndex) { this.shopIndex = shopIndex; this.index = index; this.itemIndex = itemIndex; }
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}
		public void OnUp()
		{
			NGameObject.NObject.Field		field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.BuyItemInfo	buyItemInfo = field.BuyItemInfo.Control;

			// While the effect is playing, a release is ignored and no request is sent.
			if (buyItemInfo.EffectStart)
				return;

			Logic.NPerform.NGame.NItem.CQ_BuyItem.Send(shopIndex, index, itemIndex);
		}
	}
}
