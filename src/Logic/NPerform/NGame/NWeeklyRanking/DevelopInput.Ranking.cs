/*
 * Builds ranking requests and posts them to the shared network channel, following the same
 * construct, Execute and Post pattern as the user requests. Each Execute opens a Writer with a
 * ranking request code, writes the captured fields in order and passes it to
 * Static.Entity.Channel.Post. The Send methods of the three search commands also raise the ranking
 * event hub's OnSearching right after posting; Execute alone does not. The labels here contain
 * only the request name, never the captured values.
 */
namespace Logic.NPerform.NGame.NWeeklyRanking
{
    /// <summary>
    /// Request with only a code; nothing follows the code in the packet.
    /// </summary>
    class QA_MurungRewardConfirm : ICommand
    {
        public QA_MurungRewardConfirm()
        {
        }

        public string Description
        {
            get
            {
                return string.Format("Ranking.QA_MurungRewardConfirm : ");
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Ranking.QA_MurungRewardConfirm);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send()
        {
            QA_MurungRewardConfirm command = new QA_MurungRewardConfirm();

            command.Execute();
        }
    }

    class QA_ReceiveMurungReward : ICommand
    {
        public QA_ReceiveMurungReward()
        {
        }

        public string Description
        {
            get
            {
                return string.Format("Ranking.QA_ReceiveMurungReward : ");
            }
        }

        public void Execute()
        {
            // This request code is a literal number rather than a named ranking constant, so it
            // does not follow changes to the named code table.
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(0x10031507);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send()
        {
            QA_ReceiveMurungReward command = new QA_ReceiveMurungReward();

            command.Execute();
        }
    }

    /// <summary>
    /// Searches rankings around one character: writes the character number, then the job index,
    /// then the rank type.
    /// </summary>
    class QA_SelectMurungFromCharNo : ICommand
    {
        private ulong CharNo;
        private int JobIndex;
        private int RankType;

        public QA_SelectMurungFromCharNo(ulong charNo, int jobIndex, int rankType)
        {
            this.CharNo = charNo;
            this.JobIndex = jobIndex;
            this.RankType = rankType;
        }

        public string Description
        {
            get
            {
                // Returns only the label; the character number and the two indexes are not
                // included.
                return string.Format("Ranking.QA_SelectMurungFromCharNo : ");
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Ranking.QA_SelectMurungFromCharNo);

            writer.Write(CharNo);
            writer.Write(JobIndex);
            writer.Write(RankType);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(ulong charNo, int jobIndex, int ranktype)
        {
            QA_SelectMurungFromCharNo command = new QA_SelectMurungFromCharNo(charNo, jobIndex, ranktype);

            command.Execute();
            // Raised after Execute, so listeners are notified once the packet has been posted.
            Logic.NEvent.Static.GameRanking.OnSearching();
            

        }
    }

    /// <summary>
    /// Pages through rankings from a starting rank. It writes the rank type, the job index, the
    /// IsUpScroll byte and then the starting rank as a long.
    /// </summary>
    class QA_SelectMurungFromIndex : ICommand
    {
        private int RankType;
        private int JobIndex;
        private byte IsUpScroll;
        private long FromRank;

        /// <summary>
        /// Fields are assigned in a different order from the parameters, but each value still goes
        /// to its matching field. Rank type comes first here, while the character-number search
        /// takes it last.
        /// </summary>
        public QA_SelectMurungFromIndex(int rankType, int jobIndex, byte isUpScroll, long fromRank)
        {
            this.JobIndex = jobIndex;
            this.RankType = rankType;
            this.IsUpScroll = isUpScroll;
            this.FromRank = fromRank;
        }

        public string Description
        {
            get
            {
                return string.Format("Ranking.QA_SelectMurungFromIndex : ");
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Ranking.QA_SelectMurungFromIndex);

            writer.Write(RankType);
            writer.Write(JobIndex);
            writer.Write(IsUpScroll);
            writer.Write(FromRank);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(int ranktype, int jobIndex, byte isUpScroll, long fromRank)
        {
            QA_SelectMurungFromIndex command = new QA_SelectMurungFromIndex(ranktype, jobIndex, isUpScroll, fromRank);

            command.Execute();
            // Like the other searches, fires OnSearching only after the request has been posted.
            Logic.NEvent.Static.GameRanking.OnSearching();
        }
    }

    /// <summary>
    /// Ranking search with only a code; its Send also raises OnSearching.
    /// </summary>
    class QA_SelectMurungFromType : ICommand
    {
        public QA_SelectMurungFromType()
        {
        }

        public string Description
        {
            get
            {
                return string.Format("Ranking.QA_SelectMurungFromType");
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Ranking.QA_SelectMurungFromType);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send()
        {
            QA_SelectMurungFromType command = new QA_SelectMurungFromType();

            command.Execute();
            Logic.NEvent.Static.GameRanking.OnSearching();
        }
    }

    /// <summary>
    /// Requests ranking info for one job index, sent as a single int. Unlike the searches, its Send
    /// raises no event.
    /// </summary>
    class QA_SelectMurungInfo : ICommand
    {
        private int JobIndex;

        public QA_SelectMurungInfo(int jobIndex)
        {
            this.JobIndex = jobIndex;
        }

        public string Description
        {
            get
            {
                return string.Format("Ranking.QA_SelectMurungInfo : ");
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Ranking.QA_SelectMurungInfo);

            writer.Write(JobIndex);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(int jobIndex)
        {
            QA_SelectMurungInfo command = new QA_SelectMurungInfo(jobIndex);

            command.Execute();
        }
    }

    /// <summary>
    /// Request with only a code; its label is a plain literal without string.Format.
    /// </summary>
    class QA_SelectMurungReward : ICommand
    {
        public QA_SelectMurungReward()
        {
        }

        public string Description
        {
            get
            {
                return "Ranking.QA_SelectMurungReward : ";
            }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Ranking.QA_SelectMurungReward);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send()
        {
            QA_SelectMurungReward command = new QA_SelectMurungReward();

            command.Execute();
        }
    }
}
