using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class QuizDungeonTests
    {
        private static NGameObject.NObject.Field Field()
        {
            return NGameObject.NObject.Static.Instance.Field;
        }

        private static string QuizText()
        {
            var quiz = Field().OxQuizInterface;
            return null == quiz || null == quiz.Control ? null : quiz.Control.InGame.Text_List[0].Label.text;
        }

        // Where the server stand-in last saw the player stand.
        private static int StandsAt()
        {
            string line = Play.ServerLines.FindLast(text => text.Contains("CN_Stand: Hero1 stands at "));
            return null == line ? 0 : int.Parse(line.Split("stands at ")[1].Split(',')[0]);
        }

        // The OX quiz's hot time opens its invite; its confirm and the open popup's OK take the
        // player into the quiz's world, where it stays on O for the first question and walks over
        // to X for the second: both right, the quiz finishes and brings it back to the field.
        [Fact]
        public void QuizIsAnsweredOnItsSides()
        {
            Isolated.Run(typeof(QuizDungeonTests), nameof(Quiz));
        }

        private static void Quiz()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("RightButton", 2);
                Play.Wait(20);
                Play.OpenConsole();
                Play.Command("Event HotTime 7002 10");
                Play.Wait(30);
                Play.Key(KeyCode.Escape);
                Play.Until(() => null != GameObject.Find("oxquizinvite(Clone)/BtnConfirm"), "the quiz's invite");
                Play.Tap("oxquizinvite(Clone)/BtnConfirm");
                Play.Until(() => null != GameObject.Find("popupcontrol(Clone)/BtnOk"), "the quiz's open popup");
                Play.Tap("popupcontrol(Clone)/BtnOk");
                Play.Until(() => "OxQuiz01" == Field().World.Flyweight?.Code, "the quiz's world");

                Play.Until(() => "Q1. A snail has a shell." == QuizText(), "the first question", 30000);
                Play.Until(() => "Q2. Slimes can fly." == QuizText(), "the second question", 30000);
                Assert.True(Play.ServerSaid("quiz: Hero1 stands on O at 100 for question 1 (O): right"));
                // The walk's pace is the clock's: the button is held, 200 ms a touch to cross in the
                // question's countdown, until the server has the player stand on the X side.
                Play.Hold("RightButton", () => 640 <= StandsAt(), 200);
                Assert.True(640 <= StandsAt(), "not reached: the X side");
                Play.Until(() => "You answered every question!" == QuizText(), "the quiz's end", 30000);
                Assert.True(Play.ServerSaid("for question 2 (X): right; finishes the quiz with 2 of 2 right"));
                Play.Until(() => "Field01" == Field().World.Flyweight?.Code && null == Field().OxQuizInterface, "the field again", 30000);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
