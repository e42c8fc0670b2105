/*
 * Button handler that buys one more character slot when released. It does nothing at the
 * configured slot maximum, opens the cash purchase popup when the account's cash is below the slot
 * cost, and otherwise sends the purchase request and closes the lobby popup.
 */
namespace NGameProcess
{
	namespace NLobby
	{
		namespace NHandler
		{
			namespace NControl
			{
				namespace NLobbyPopup
				{
					public class BuySlot : NBase.NObject.IHandler
					{
						public BuySlot()
						{
						}

						public void OnDown()
						{
						}

						public void OnLongDown()
						{
						}

						public void OnHover()
						{
						}

						public void OnUp()
						{
							// At or above the maximum the release is ignored and the popup stays
							// open.
							if( Logic.Static.Entity.Account.CharacterSlotCount >= Logic.NConfig.Static.NLogic.Lobby.MaxCharacterSlotCount )
							{
								return;
							}

							var cost = Logic.NConfig.Static.NService.Cost.Slot;
							var cash = Logic.Static.Entity.Account.Cash;
							// Cash equal to the cost counts as enough. The current popup is closed
							// before the cash popup opens.
							if( cost > cash )
							{
								NLobby.NFunction.LobbyPopup.Close();
								NLobby.NFunction.LobbyPopup.OpenBuyCashPopup();
								return;
							}

							Logic.NPerform.NGame.NJoin.QA_BuyCharacterSlot.Send();
							NLobby.NFunction.LobbyPopup.Close();
						}
					}
				}
			}
		}
	}
}
