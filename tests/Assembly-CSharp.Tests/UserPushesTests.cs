using Xunit;

namespace AssemblyCSharp.Tests
{
    public class UserPushesTests
    {
        // A slot bought in the lobby for cristals (500 of the 800 that the console gave): the server
        // stand-in's SN_ChangeCrystal puts the cristals left on the character select's label.
        [Fact]
        public void TheLobbySlotBuyShowsTheCristalsLeft()
        {
            Isolated.Run(typeof(UserPushesTests), nameof(LobbySlotBuy));
        }

        private static void LobbySlotBuy()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("RightButton", 2);
                Play.Wait(20);
                Play.OpenConsole();
                Play.Command("Inventory Cash 500");
                Play.Until(() => 800 == Logic.Static.Entity.Account.Cash, "the cristals given");
                Play.CloseConsole();
                for (int i = 0; i < 3 && null == UnityEngine.GameObject.Find("exitpopup(Clone)/SelectButton"); i++)
                {
                    Play.Wait(20);
                    Play.Key(UnityEngine.KeyCode.Escape);
                }
                Play.Until(() => null != UnityEngine.GameObject.Find("exitpopup(Clone)/SelectButton"), "the exit popup");
                Play.Tap("exitpopup(Clone)/SelectButton");
                Play.Until(() => null != UnityEngine.GameObject.Find("BuySlotButton"), "the lobby's slot to buy");
                NGameObject.NControl.CharacterSelect select = NGameObject.NObject.Static.Instance.Lobby.CharacterSelect.Control;
                Assert.Equal("800", select.CashText.Label.text);

                Play.Tap("BuySlotButton");
                Play.Wait(30);
                Play.Tap("LobbyPopup(Clone)/BuySlotButton");
                Play.Until(() => Play.ServerSaid("QA_BuyCharacterSlot: 4 slots, cash 300"), "the slot bought");
                Play.Until(() => "300" == select.CashText.Label.text, "the cristals left shown");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
