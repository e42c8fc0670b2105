using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class WeatherEffectTests
    {
        private static Logic.NFeature.Item BagItem(ushort index)
        {
            return Logic.Static.Entity.User.Bag.ItemTree.Values.FirstOrDefault(item => index == item.Base.Flyweight.Index);
        }

        // A weather item used from the bag opens its input popup: confirmed empty it shows the no
        // message popup and nothing goes out, and a line too long is told so and not taken; a typed
        // line, confirmed and then its use asked, uses one item up, and the server's effect shows
        // the float notice with the user's name and line.
        [Fact]
        public void TheWeatherItemShowsItsLineToTheFieldAndAnEmptyOneIsRefused()
        {
            Isolated.Run(typeof(WeatherEffectTests), nameof(Weather));
        }

        private static void Weather()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("RightButton", 2);
                Play.Until(() => !Logic.Static.Entity.User.Property.Control.Enable, "the auto play's end");
                Play.OpenConsole();
                Play.Command("Inventory Item 30000 2");
                Play.Until(() => null != BagItem(30000), "the weather items given");
                Play.CloseOldOption();
                Play.OpenBag();
                Play.Tap("bag(Clone)/bag/Tab/Consume");
                Play.Wait(10);
                Play.Tap("item index:3");
                Play.Until(() => null != field.ItemPopup && null != field.ItemPopup.Control && field.ItemPopup.Control.gameObject.activeInHierarchy, "the item popup");
                Play.Tap("Popup_Base/ButtonSet/BtnUse/Button");
                Play.Until(() => null != field.WeatherEffectInputPopup && null != field.WeatherEffectInputPopup.Control, "the input popup");

                Play.Tap("weathereffectinputpopup(Clone)/SubmitButton");
                Play.Until(() => null != field.WeatherEffectResultPopup && null != field.WeatherEffectResultPopup.Control && field.WeatherEffectResultPopup.Control.notMessagePopup.gameObject.activeSelf, "the no message popup");
                Play.Tap("notMessagePopup/SubmitButton");
                Assert.Null(field.WeatherEffectResultPopup);

                // A line over the popup's 20 characters is told too long and not taken.
                Play.Tap("InputBoutton");
                Play.Type("let it snow all day and all night");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "The message is too long."), "the too long message");
                Play.Wait(10);
                Assert.Equal(string.Empty, field.WeatherEffectInputPopup.Message);

                Play.Tap("InputBoutton");
                Play.Type("let it snow");
                Play.Tap("weathereffectinputpopup(Clone)/SubmitButton");
                Play.Until(() => null != field.WeatherEffectResultPopup && null != field.WeatherEffectResultPopup.Control && field.WeatherEffectResultPopup.Control.verifyUsePopup.gameObject.activeSelf, "the use question");
                Play.Tap("verifyUsePopup/SubmitButton");
                Play.Until(() => null != field.WeatherEffect && null != field.WeatherEffect.Control && null != field.WeatherEffect.Control.FloatNoticeRoot, "the float notice");
                Assert.Equal("Hero1 lets it snow: let it snow", field.WeatherEffect.Control.FloatNoticeRoot.GetComponentInChildren<TextMesh>().text);
                Assert.True(Play.ServerSaid("QA_UseWeatherEffect: Hero1 lets weather 30000 fall for 10s with \"let it snow\", seen by 1, 1 left"));
                Assert.Single(Play.ServerLines, line => line.Contains("QA_UseWeatherEffect"));
                Assert.Null(field.WeatherEffectInputPopup);

                // Its Client.Effect row's visual falls while the effect lasts and is gone after.
                GameObject fall = null;
                Play.Until(() => null != (fall = GameObject.Find("WeatherEffectHelper")), "the falling visual");
                Play.Until(() => null == field.WeatherEffect, "the effect's end", 30000);
                Assert.True(null == fall);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
