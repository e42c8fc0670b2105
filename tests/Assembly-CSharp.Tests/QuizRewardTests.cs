using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class QuizRewardTests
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

        private static void Console(string command)
        {
            Play.Tap("OptionMenu/Button");
            Play.Wait(30);
            Play.Tap("BtnOldOption");
            Play.Wait(30);
            Play.Tap("commandInputButton");
            Play.Type(command);
            Play.Wait(30);
        }

        // Back in the field after a reconnect (the field's entry reads the event reward table,
        // QA_ReadEventReward), the OX quiz answered right earns its QuizDungeon row's event reward:
        // the reward card turns to the reward's item, and its OK closes the quiz's screen. Staying on
        // O for the second question (X) ends the quiz with one right, still within the reward's range.
        [Fact]
        public void TheQuizsRewardCardShowsItsItem()
        {
            Isolated.Run(typeof(QuizRewardTests), nameof(Reward));
        }

        private static void Reward()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("RightButton", 2);
                Play.Wait(20);
                Console("Session Drop");
                Play.Until(() => Play.ServerSaid("QA_ReadEventReward: Hero1 reads event rewards version 1 frame 1"), "the event rewards read", 30000);
                Play.Until(() => null != Field() && null != Field().MainInterface && null != Field().MainInterface.Control, "the field again", 30000);
                Play.Wait(60);
                Console("Event HotTime 7002 10");
                Play.Key(KeyCode.Escape);
                Play.Until(() => null != GameObject.Find("oxquizinvite(Clone)/BtnConfirm"), "the quiz's invite");
                Play.Tap("oxquizinvite(Clone)/BtnConfirm");
                Play.Until(() => null != GameObject.Find("popupcontrol(Clone)/BtnOk"), "the quiz's open popup");
                Play.Tap("popupcontrol(Clone)/BtnOk");
                Play.Until(() => "Q2. Slimes can fly." == QuizText(), "the second question", 30000);
                Play.Until(() => Play.ServerSaid("is out of the quiz with 1 of 2 right, rewarded OxQuizReward: 23112 x3"), "the quiz's end", 30000);

                var reward = Field().OxQuizInterface.Control.Reward;
                Play.Until(() => reward.rewardCard.activeSelf && "3" == reward.Text_List[4].Label.text, "the reward's card");
                Assert.False(reward.backCard.activeSelf);
                Play.Tap("Reward/BtnOk");
                Play.Until(() => null == Field().OxQuizInterface, "the quiz's screen closed");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
