namespace NGameProcess.NField.NHandler.NControl.NAuctionSellInfoPopup
{
	/// <summary>
	/// A digit of the sell popup's number pad: the price takes it as its last digit; the delete
	/// key (-1) takes the last digit away.
	/// </summary>
	public class Number : NBase.NObject.IHandler
	{
		private int number;

		public Number(int number)
		{
			this.number = number;
		}

		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NObject.NField.NControl.AuctionSellInfoPopup popup = NGameObject.NObject.Static.Instance.Field.AuctionSellInfoPopup;
			if (null == popup || null == popup.Control)
				return;

			popup.sellPrice = 0 > number ? popup.sellPrice / 10 : popup.sellPrice * 10 + number;
			popup.Control.SellPrice.SetText(NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)popup.sellPrice));
		}
	}
}
