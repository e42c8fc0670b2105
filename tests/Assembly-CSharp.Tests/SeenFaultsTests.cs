using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class SeenFaultsTests
    {
        // The chat panel's macro popup: a line's button sends the macro bar's message, an empty
        // line sends nothing, and the back key (the popup's close button) closes it, so it opens again.
        [Fact]
        public void ChatMacroPopupSendsALineAndCloses()
        {
            Isolated.Run(typeof(SeenFaultsTests), nameof(ChatMacroPopup));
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
                Play.Key(KeyCode.Escape);
                Play.Wait(10);
                Play.Tap("OneLine/MacroButton");
                Play.Until(() => null != field.ChatMacroPopup && null != field.ChatMacroPopup.Control, "the macro popup");

                Play.Tap("ButtonMacro1");
                Play.Until(() => Play.ServerSaid("QA_ChatAll: Hero1 says \"good game all\", heard by 1"), "the macro line sent");
                Play.Tap("ButtonMacro3");
                Play.Key(KeyCode.Escape);
                Play.Until(() => null == field.ChatMacroPopup, "the popup closed");
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_ChatAll")));
                Play.Tap("OneLine/MacroButton");
                Play.Until(() => null != field.ChatMacroPopup && null != field.ChatMacroPopup.Control, "the macro popup again");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
