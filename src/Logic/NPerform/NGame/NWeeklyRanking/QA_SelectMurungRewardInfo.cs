/*
 * Builds a request that carries only the Ranking QA_SelectMurungRewardInfo protocol code and posts
 * it on the shared entity channel. Send creates a single-use instance and runs Execute on it
 * straight away.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWeeklyRanking
{
    class QA_SelectMurungRewardInfo : ICommand
    {
        #region ICommand »ó¼Ó
        public QA_SelectMurungRewardInfo() { }
        public string Description
        {
            get
            {
                return String.Format("Ranking.QA_SelectMurungRewardInfo : ");
            }
        }
        public void Execute()
        {
            // No payload follows the code, so the message is the code alone.
            Writer w = new Writer(Logic.NProtocol.NCode.Game.Ranking.QA_SelectMurungRewardInfo);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send()
        {
            QA_SelectMurungRewardInfo c = new QA_SelectMurungRewardInfo();
            c.Execute();
        }
        #endregion
    }
}
