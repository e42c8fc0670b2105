/*
 * Lobby-side IGameGuild implementation. Every method is empty except OnBuffCoolTime, which
 * forwards buff use data to the field's guild buff function. Guild information, membership,
 * notices, attendance, searches, invites, seals, agit, guardian and banquet events all arrive here
 * without changing the lobby.
 */
using Logic.NEvent;
using static Logic.NFeature.Guild;
using System;
using System.Collections.Generic;

namespace NGameProcess
{
    namespace NLobby
    {
        namespace NHandler
        {
            namespace NSwift
            {
                class GameGuild : IGameGuild
                {
                    public GameGuild()
                    {
                    }

                    public void OnInfo()
                    {
                    }

                    /// <summary>
                    /// None of the membership callbacks from here to OnChangeLeader read their
                    /// arguments.
                    /// </summary>
                    public void OnJoin()
                    {
                    }

                    public void OnDestroy(string guildName)
                    {
                    }

                    public void OnInsert(Guilder guilder)
                    {
                    }

                    public void OnRemove()
                    {
                    }

                    public void OnExit(string guildName)
                    {
                    }

                    public void OnChangeLeader(Guilder leader)
                    {
                    }

                    public void OnReadJoin()
                    {
                    }

                    public void OnReadJoinView(Joiner joiner)
                    {
                    }

                    /// <summary>
                    /// The notice callbacks receive Notice objects or a notice number but do not
                    /// store them.
                    /// </summary>
                    public void OnReadNoticeView(Notice notice)
                    {
                    }

                    public void OnReWriteNotice(Notice notice)
                    {
                    }

                    public void OnDeleteNotice(long noticeNo)
                    {
                    }

                    public void OnAddNotice(Notice notice)
                    {
                    }

                    /// <summary>
                    /// Attendance records and the attendance reward cause no lobby update.
                    /// </summary>
                    public void OnAddAttendance(AttendacneGuilder attendance)
                    {
                    }

                    public void OnGetAttendanceReward()
                    {
                    }

                    public void OnReadAttendanceView(AttendacneGuilder attendance)
                    {
                    }

                    public void OnReadOfflineView(Guilder guilder)
                    {
                    }

                    public void OnOffline(Guilder guilder)
                    {
                    }

                    public void OnOnline(Guilder guilder)
                    {
                    }

                    public void OnOnlineList()
                    {
                    }

                    /// <summary>
                    /// OnSearchName, OnSearchNo, OnSearchRecommend and OnSearchRanking all receive
                    /// List&lt;SearchInfo&gt; and ignore it.
                    /// </summary>
                    public void OnSearchName(List<SearchInfo> list)
                    {
                    }

                    public void OnSearchNo(List<SearchInfo> list)
                    {
                    }

                    public void OnSearchRecommend(List<SearchInfo> list)
                    {
                    }

                    public void OnReadNotice()
                    {
                    }

                    public void OnReadAttendance()
                    {
                    }

                    public void OnSearchRanking(List<SearchInfo> list)
                    {
                    }

                    /// <summary>
                    /// The two OnInvite overloads differ only in their parameters: one takes a
                    /// single name, the other takes the guild's number, name and maximum count plus
                    /// the requester's number and name. Both are empty.
                    /// </summary>
                    public void OnInvite(string accepterName)
                    {
                    }

                    public void OnInvite(ulong guildNo, string guildName, int guildMaxCount, ulong requesterCharNo, string requesterCharName)
                    {
                    }

                    public void OnEmpty()
                    {
                    }

                    public void OnRequestJoin()
                    {
                    }

                    public void OnAcceptJoin(string charName)
                    {
                    }

                    public void OnDeleteJoin(string charName)
                    {
                    }

                    public void OnChangeMarkSuccess()
                    {
                    }

                    public void OnChangeMark()
                    {
                    }

                    /// <summary>
                    /// The condition type is not applied anywhere here.
                    /// </summary>
                    public void OnChangeCondition(GuildConditionType conditionType)
                    {
                    }

                    public void OnChangeDescriptionSuccess()
                    {
                    }

                    public void OnChangeDescription()
                    {
                    }

                    public void OnChangeGuilderLevel(Guilder guilder)
                    {
                    }

                    public void OnClearGuildJoining()
                    {
                    }

                    /// <summary>
                    /// The seal callbacks ignore their Sealer lists and the single-character
                    /// fields.
                    /// </summary>
                    public void OnUpdateSealList(List<Sealer> list)
                    {
                    }

                    public void OnReadSeal(List<Sealer> list)
                    {
                    }

                    public void OnReadSealView(ulong charNo, string charName, int job, int level)
                    {
                    }

                    public void OnUpdateSeal(List<Sealer> list)
                    {
                    }

                    public void OnCompleteSeal()
                    {
                    }

                    public void OnEnterAgitAway()
                    {
                    }

                    /// <summary>
                    /// The place flyweight and the away flag are dropped, so entering the agit
                    /// changes nothing in the lobby.
                    /// </summary>
                    public void OnEnterAgit(bool channelAway, Logic.NTable.NFlyweight.NWorld.Place.Flyweight place)
                    {
                    }

                    public void OnLeaveAgitAway()
                    {
                    }

                    public void OnLeaveAgit()
                    {
                    }

                    /// <summary>
                    /// Guardian level, exp and tribute are neither stored nor shown.
                    /// </summary>
                    public void OnReadGuardian(int level, int exp, int tribute)
                    {
                    }

                    public void OnUpdateGuardian(int level, int exp, int tribute)
                    {
                    }

                    /// <summary>
                    /// Banquet creation and entry details are not kept.
                    /// </summary>
                    public void OnCreateBanquet(DateTime endTime, ulong hostCharNo, string hostName)
                    {
                    }

                    public void OnEnterBanquet(ulong joinerCharNo, string joinerName)
                    {
                    }

                    public void OnLeaderInfo(ulong guildNo, ulong leaderCharNo, string leaderName)
                    {
                    }

                    public void OnUnrequestJoin()
                    {
                    }

                    public void OnInviteRefuse(string charName)
                    {
                    }

                    public void OnBuffInfo()
                    {
                    }

                    /// <summary>
                    /// The cancel flag is not forwarded. Only the buff index, use count and use
                    /// time reach the field's GuildBuff, even though that function belongs to the
                    /// field namespace.
                    /// </summary>
                    public void OnBuffCoolTime(int buffIndex, bool cancel, int useCount, DateTime useTime)
                    {
                        NGameProcess.NField.NFunction.GuildBuff.SetBuffUseCount(buffIndex, useCount, useTime);
                    }

                    /// <summary>
                    /// Buff learning and banquet creation error codes are dropped without being
                    /// logged.
                    /// </summary>
                    public void OnLearnBuffError(uint errorCode)
                    {
                    }

                    public void OnBanquetCreatError(uint errorCode)
                    {
                    }

                    public void OnReadBanquetView(GuildBanquet banquet)
                    {
                    }

                    public void OnBanquetExp(int exp)
                    {
                    }

                    public void OnChangeGuildLevel()
                    {
                    }

                    /// <summary>
                    /// The type and added points are ignored.
                    /// </summary>
                    public void OnChangeGuildLevelMessage(int type, int addPoint)
                    {
                    }

                    public void OnRefreshBanquet()
                    {
                    }
                }
            }
        }
    }
}
