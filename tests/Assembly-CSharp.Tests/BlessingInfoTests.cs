using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The blessing info of the option window's info page.
    public class BlessingInfoTests
    {
        // Its blessing button opens the list of the character slot abilities, a title and a row
        // for each level of a slot, two slots side by side; a second tap opens no second list,
        // and its close button closes it.
        [Fact]
        public void TheOptionWindowShowsTheBlessings()
        {
            Isolated.Run(typeof(BlessingInfoTests), nameof(ShowBlessings));
        }

        private static void ShowBlessings()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("OptionMenu/Button");
                Play.Until(() => null != UnityEngine.GameObject.Find("BtnBlessingInfo"), "the option window's info page");
                Play.Tap("BtnBlessingInfo");
                Play.Until(() => null != field.BlessingInfo && null != field.BlessingInfo.Control, "the blessing info");
                var info = field.BlessingInfo;
                var rows = info.Control.List.ListItem.Select(item => item.Item as NGameObject.NControl.NBlessingInfo.ListItem).ToList();
                Assert.Equal(4, rows.Count);
                Assert.Contains(rows, row => row.LeftSet.Title.Label.text == "Attack blessing" && row.RightSet.Title.Label.text == "Experience blessing");
                Assert.Contains(rows, row => row.LeftSet.RequiredLevel.Label.text == "Lv 10" && row.RightSet.RequiredLevel.Label.text == "Lv 10" && row.LeftSet.Option.Label.text == "Attack1" && row.RightSet.Option.Label.text == "Experience5%");
                Assert.Contains(rows, row => row.LeftSet.RequiredLevel.Label.text == "Lv 30" && row.LeftSet.Option.Label.text == "Attack2" && !row.RightSet.GameObject.activeSelf);

                Play.Tap("BtnBlessingInfo");
                Play.Wait(10);
                Assert.Same(info, field.BlessingInfo);
                Play.Tap("blessinginfo(Clone)/CloseButton");
                Play.Until(() => null == field.BlessingInfo, "the blessing info closed");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
