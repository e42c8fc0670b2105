using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class MethoTests
    {
        // The bag's metho info button shows the money the bag holds and the limit of the player's
        // level (the Level sheet's), its confirm closes it; the metho purchase only says that it
        // is not ready yet.
        [Fact]
        public void TheBagShowsItsMoneyAndLimitAndTheMethoShopIsNotReady()
        {
            Isolated.Run(typeof(MethoTests), nameof(Metho));
        }

        private static void Metho()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenBag();

                Play.Tap("bag/MethoInfoButton");
                Play.Until(() => null != GameObject.Find("bagmethopopup(Clone)/ConfirmButton"), "the metho popup");
                Assert.Equal(NGameProcess.NField.NFunction.Common.FormatMoneyType(1000UL), field.BagMethoPopup.Control.Metho.Label.text);
                Assert.Equal(NGameProcess.NField.NFunction.Common.FormatMoneyType(100000000UL), field.BagMethoPopup.Control.MaxMetho.Label.text);
                Play.Tap("bagmethopopup(Clone)/ConfirmButton");
                Play.Until(() => null == field.BagMethoPopup, "the metho popup closed");

                Play.Tap("bag/BuyMethoButton");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "준비중입니다.", "the not-ready notice");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
