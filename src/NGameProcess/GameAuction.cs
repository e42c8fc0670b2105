/*
 * Lobby-side IGameAuction implementation in which every method has an empty body. Auction events
 * that arrive through this handler, such as popup closes, sales registrations, purchases,
 * searches, errors and open or unavailable notices, cause no lobby action and change no state
 * here.
 */
namespace NGameProcess
{
    namespace NLobby
    {
        namespace NHandler
        {
            namespace NSwift
            {
                class GameAuction : Logic.NEvent.IGameAuction
                {
                    public GameAuction()
                    {
                    }

                    public void OnCloseTradeCancelPopup()
                    {
                    }

                    public void OnCloseSellInfoPopup()
                    {
                    }

                    public void OnCloseSoldOutPopup()
                    {
                    }

                    public void OnCloseBuyRegistSlotPopup()
                    {
                    }

                    /// <summary>
                    /// The item and commission price are accepted and ignored, as in OnCancelDeal
                    /// and OnReceiveMoney.
                    /// </summary>
                    public void OnItemSalesRegistration(Logic.NFeature.NProperty.Auction.AuctionItem auctionItem, long commissionPrice)
                    {
                    }

                    public void OnCancelDeal(Logic.NFeature.NProperty.Auction.AuctionItem auctionItem, long commissionPrice)
                    {
                    }

                    public void OnCloseBuyItemPopup()
                    {
                    }

                    /// <summary>
                    /// Purchased items are not shown or stored by this handler.
                    /// </summary>
                    public void OnPurchaseItem(Logic.NFeature.Item item)
                    {
                    }

                    public void OnReceiveMoney(Logic.NFeature.NProperty.Auction.AuctionItem auctionItem, long commissionPrice)
                    {
                    }

                    public void OnAuctionItemSoldOut(long itemNo)
                    {
                    }

                    public void OnSearchSellItemSummary()
                    {
                    }

                    public void OnSearchSellItemDetail()
                    {
                    }

                    public void OnSearchTradeItem()
                    {
                    }

                    public void OnTradeItemExtensionSpace()
                    {
                    }

                    /// <summary>
                    /// Auction error codes are dropped here. Unlike Base.OnAck, they are neither
                    /// logged nor shown.
                    /// </summary>
                    public void OnError(uint errorCode)
                    {
                    }

                    public void OnAuctionOpen()
                    {
                    }
                    public void OnNotUseAuction()
                    {
                    }
                    public void OnAuctionUnable()
                    {
                    }
                    /// <summary>
                    /// The standard, up and down prices are ignored, so no sell-info popup opens
                    /// from the lobby.
                    /// </summary>
                    public void OnAuctionSellInfoPopupOpen(long standardPrice, long upPrice, long downPrice)
                    {
                    }
                }
            }
        }
    }
}
