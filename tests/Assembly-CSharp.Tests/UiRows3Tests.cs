using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class UiRows3Tests
    {
        private static NGameObject.NObject.Field Field()
        {
            return NGameObject.NObject.Static.Instance.Field;
        }

        // In the net pyramid the panel's eye item button opens the eye item popup from its Client.UI
        // row (EyeItemPopup) on the panel's mode, and its close button closes it.
        [Fact]
        public void ThePyramidPanelsEyeItemButtonOpensItsPopupFromItsRow()
        {
            Isolated.Run(typeof(UiRows3Tests), nameof(EyeItems));
        }

        private static void EyeItems()
        {
            var shown = new List<string>();
            Application.logMessageReceived += (text, stack, type) => { lock (shown) shown.Add(text); };
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("RightButton", 2);
                Play.Wait(20);
                Play.OpenQuickContents();
                Play.Tap("NetPyramidSlot/Button");
                Play.Until(() => null != Field().NetPyramid && null != Field().NetPyramid.Control, "the pyramid's entry screen");
                Play.Tap("netpyramid(Clone)/CreateButton");
                Play.Until(() => null != GameObject.Find("netpyramidwaitroom(Clone)/PrivateRoom/BtnStart"), "the wait room");
                Play.Tap("netpyramidwaitroom(Clone)/PrivateRoom/BtnStart");
                Play.Until(() => null != Field().NetPyramidPanel && null != Field().NetPyramidPanel.Control, "the pyramid's panel");
                Play.Tap("EyeItemButton");
                Play.Until(() => null != Field().EyeItemPopup && null != Field().EyeItemPopup.Control, "the eye item popup");
                Assert.Equal(Field().NetPyramidPanel.ModeIndex, Field().EyeItemPopup.ModeIndex);
                Play.Tap("netpyramideyeitempopup(Clone)/CloseButton");
                Play.Until(() => null == Field().EyeItemPopup, "the eye item popup closed");
                lock (shown) Assert.DoesNotContain("EyeItemPopup is not exist Table UI flyweight.", shown);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
