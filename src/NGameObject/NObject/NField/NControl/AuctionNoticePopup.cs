using NGameProcess.NField.NFunction.NResource.NUI;
using Swift.Infra;
using static Logic.NFeature.NProperty.Auction;

namespace NGameObject.NObject.NField.NControl
{
	/// <summary>
	/// Notice popup that keeps its own auctionItem reference, separate from other popups' focus
	/// data.
	/// </summary>
	public class AuctionNoticePopup : AObjectControl
	{
		/// <summary>
		/// 경매장에 등록하기 팝업이 열렸을 때 경매장에 등록되어 있는 데이터(연장 시right 에서 left 로 이동시키는 것으로 인해 현재 포커싱 데이터가 null 이 되게 된다. 
		/// 왼쪽 팝업이 왼쪽의 데이터를 대상으로 연장하기를 눌렀을 때 오른쪽 팝업의 데이터를 바꾼후 연장을 요청해야 하기 때문에 이런 방식으로 구현하였다
		/// </summary>
		public AuctionItem auctionItem;
		public NGameObject.NControl.AuctionNoticePopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.AuctionNoticePopup;
			}
		}

		public static void Close()
		{
			Field field = Static.Instance.Field;
			if (field.AuctionNoticePopup == null)
			{
				return;
			}
			// The held item is released before unloading, and the field slot is nulled so later
			// code sees the popup as closed.
			field.AuctionNoticePopup.auctionItem = null;
			Loader<AuctionNoticePopup>.Unload(field.AuctionNoticePopup);
			field.AuctionNoticePopup = null;
		}
	}
}
