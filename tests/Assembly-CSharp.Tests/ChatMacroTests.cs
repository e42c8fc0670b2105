using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ChatMacroTests
    {
        private static NGameObject.NControl.Chat Control()
        {
            return NGameObject.NObject.Static.Instance.Field.Chat.Control;
        }

        // The chat window's macro bar: a slot's index button takes the typed line as its message,
        // and its message button sends it to the channel. A line over the length limit leaves the
        // slot empty, and an empty slot sends nothing.
        [Fact]
        public void MacroLineIsKeptAndSent()
        {
            Isolated.Run(typeof(ChatMacroTests), nameof(MacroLine));
        }

        private static void MacroLine()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("ChatButton");
                Play.Tap("BtnMacro");
                Assert.True(Control().Macro.activeSelf);
                Play.Tap("Macro1/ButtonIndex");
                Play.Type("good game all");
                Play.Tap("Macro2/ButtonIndex");
                Play.Type(new string('a', Control().MaxMessageLength + 1));
                Play.Wait(5);
                Assert.Equal("good game all", Control().Macro1.Message.Label.text);
                Assert.True(string.IsNullOrEmpty(Control().Macro2.Message.Label.text));

                Play.Tap("Macro1/ButtonMessage");
                Play.Until(() => Play.ServerSaid("QA_ChatAll: Hero1 says \"good game all\", heard by 1"), "the macro line sent");
                Play.Tap("Macro2/ButtonMessage");
                Play.Wait(30);
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_ChatAll")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
