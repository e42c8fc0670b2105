using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;

namespace NGameObject.NObject.NField.NControl
{
	/// <summary>
	/// Holds the sell-info popup's price state next to its control: the focused item, the allowed
	/// registration range, the standard, up and down prices, and the typed sell price. Close clears
	/// only FocusItem before it unloads the popup and nulls the field reference.
	/// </summary>
	public class AuctionSellInfoPopup : AObjectControl
	{
		public PriceData upDownPrice;
		public bool IsSetUpDownPrice = true;

		public Logic.NFeature.Item FocusItem;
		public long registMinPrice;
        public long registMaxPrice;
		public long standardPrice;
		public long upPrice;
		public long downPrice;
		/// <summary>
		/// The price typed on the number pad.
		/// </summary>
		public long sellPrice;

		public NGameObject.NControl.AuctionSellInfoPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.AuctionSellInfoPopup;
			}
		}

        public static void Close()
        {
            Field field = Static.Instance.Field;
            if (field.AuctionSellInfoPopup == null)
            {
                return;
            }
			field.AuctionSellInfoPopup.FocusItem = null;
            Loader<AuctionSellInfoPopup>.Unload(field.AuctionSellInfoPopup);
            field.AuctionSellInfoPopup = null;
        }

		/// <summary>
		/// Holds the ceiling and declining prices as strings, both null until assigned.
		/// </summary>
		public class PriceData
		{
			public string CeilingPrice = null;
			public string DecliningPrice = null;
		}
	}
}
