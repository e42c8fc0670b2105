/*
 * Runs two popup scenarios, each in its own isolated run that Play.Start opens and the finally's
 * Play.Stop always closes. The macro scenario first writes text into the first macro slot. It then
 * opens the popup from the one-line chat bar and counts what reaches the server. The eye item
 * scenario walks from the quick contents through the net pyramid's entry screen and wait room into
 * its panel, and only then opens the popup. Popups are read through the field's properties, which
 * the waits treat as not shown while they or their Control are null.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ChatMacroAndEyeItemPopupTests
    {
        // The chat panel's macro popup: a line's button sends the macro bar's message, an empty
        // line sends nothing, and the back key (the popup's close button) closes it, so it opens again.
        [Fact]
        public void ChatMacroPopupSendsALineAndCloses()
        {
            Isolated.Run(typeof(ChatMacroAndEyeItemPopupTests), nameof(ChatMacroPopup));
        }

        private static void ChatMacroPopup()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("ChatButton");
                Play.Tap("BtnMacro");
                Play.Tap("Macro1/ButtonIndex");
                Play.Type("good game all");
                // Escape leaves the macro editor, and the pause comes before the one-line bar is
                // used.
                Play.Key(KeyCode.Escape);
                Play.Wait(10);
                Play.Tap("OneLine/MacroButton");
                Play.Until(() => null != field.ChatMacroPopup && null != field.ChatMacroPopup.Control, "the macro popup");

                Play.Tap("ButtonMacro1");
                Play.Until(() => Play.ServerSaid("QA_ChatAll: Hero1 says \"good game all\", heard by 1"), "the macro line sent");
                // The third macro slot was never written, so its button must add no QA_ChatAll
                // line; the count of one below checks this.
                Play.Tap("ButtonMacro3");
                Play.Key(KeyCode.Escape);
                Play.Until(() => null == field.ChatMacroPopup, "the popup closed");
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_ChatAll")));
                // Reopening shows that the close left the popup able to open again.
                Play.Tap("OneLine/MacroButton");
                Play.Until(() => null != field.ChatMacroPopup && null != field.ChatMacroPopup.Control, "the macro popup again");
            }
            finally
            {
                Play.Stop();
            }
        }
            // The net pyramid's eye item popup lists the panel's mode's eye items (the NetPyramid
        // sheet's Eye codes, EyeItem rows) with their names.
        [Fact]
        public void EyeItemPopupListsTheModesEyeItems()
        {
            Isolated.Run(typeof(ChatMacroAndEyeItemPopupTests), nameof(EyeItemPopup));
        }

        private static void EyeItemPopup()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("RightButton", 2);
                Play.Wait(20);
                Play.OpenQuickContents();
                Play.Tap("NetPyramidSlot/Button");
                Play.Until(() => null != GameObject.Find("netpyramid(Clone)/CreateButton"), "the pyramid's entry screen");
                Play.Tap("netpyramid(Clone)/CreateButton");
                Play.Until(() => null != GameObject.Find("netpyramidwaitroom(Clone)/PrivateRoom/BtnStart"), "the wait room");
                Play.Tap("netpyramidwaitroom(Clone)/PrivateRoom/BtnStart");
                Play.Until(() => null != field.NetPyramidPanel && null != field.NetPyramidPanel.Control, "the pyramid's panel");
                Play.Tap("EyeItemButton");
                Play.Until(() => null != field.EyeItemPopup && null != field.EyeItemPopup.Control, "the eye item popup");
                var list = field.EyeItemPopup.Control.InfoList;
                // Exactly two eye items are listed, and the row at position 0 carries its EyeItem
                // row's name.
                Assert.Equal(2, list.Count);
                var first = list.Search(0).Item as NGameObject.NControl.NThemaDungeon.NNetPyramid.NEyeItemPopup.ListItem;
                Assert.Equal("Snail eye", first.Name.Label.text);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
