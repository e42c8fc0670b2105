/*
 * Keeps sorted, cached copies of the current user's guild member, attendance and banquet
 * collections. SortType selects which single list Sort rebuilds from the guild's trees, and
 * reading any of the three properties triggers that rebuild. The member list is re-sorted only
 * when the guild's SortFrame has changed or the GuildReform content flag is on, then numbered by
 * SetRank. The attendance and banquet lists are rebuilt on every read. Each property returns null
 * when the user has no guild, and the comparer instances are reused across sorts.
 */
using System;
using System.Collections.Generic;
using Logic.NTable.NFlyweight.NWorld;

namespace NGameObject
{
    namespace NObject
    {
        namespace NField
        {
            public class Guild
            {
                public enum EGuildSortType
                {
                    Guilder,
                    Attendance,
                    Banquet
                }

                /// <summary>
                /// Chooses GuilderComparer's mode: true orders by points, false by online status,
                /// grade and level. It is copied into the comparer on each member sort.
                /// </summary>
                public bool isRankDescendingOrder = false;
                /// <summary>
                /// Sort rebuilds only the list for this type, whichever property is read.
                /// </summary>
                public EGuildSortType SortType = EGuildSortType.Guilder;

                List<Logic.NFeature.Guild.GuildBanquet> sortedBanquetList = new List<Logic.NFeature.Guild.GuildBanquet>();
                List<Logic.NFeature.Guild.AttendacneGuilder> sortedAttendanceGuilderList = new List<Logic.NFeature.Guild.AttendacneGuilder>();
                List<Logic.NFeature.Guild.Guilder> sortedGuilderList = new List<Logic.NFeature.Guild.Guilder>();

                /// <summary>
                /// SortFrame of the guild at the last member sort; -1 makes the first read sort
                /// unless the guild's SortFrame is itself -1.
                /// </summary>
                int lastSortFrame = -1;

                GuilderComparer Guildercomparer = new GuilderComparer();
                AttendanceComparer Attendancecomparer = new AttendanceComparer();
                BanquetComparer Banquetcomparer = new BanquetComparer();

                public int LastSortFrame
                {
                    get
                    {
                        return lastSortFrame;
                    }
                }

                public ulong NotifyOfflineChangeLeader
                {
                    get;
                    set;
                }

                /// <summary>
                /// Returns the cached list while GuildReform is off and the guild's SortFrame is
                /// unchanged; otherwise it records the frame, sorts and re-ranks. With GuildReform
                /// on, every read sorts again. Because Sort follows SortType, the list is refilled
                /// only while SortType is Guilder, and SetRank numbers whatever the list holds.
                /// </summary>
                public List<Logic.NFeature.Guild.Guilder> SortedGuilderList
                {
                    get
                    {
                        if (Logic.Static.Entity.User.Property.Guilder.Guild == null)
                        {
                            return null;
                        }

                        bool done = Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildReform);

                        if (done == false &&
                            Logic.Static.Entity.User.Property.Guilder.Guild.SortFrame == lastSortFrame)
                        {
                            return sortedGuilderList;
                        }

                        lastSortFrame = Logic.Static.Entity.User.Property.Guilder.Guild.SortFrame;

                        Sort();

                        SetRank();

                        return sortedGuilderList;
                    }
                }

                /// <summary>
                /// No frame cache here: every read calls Sort, which refreshes this list only when
                /// SortType is neither Guilder nor Banquet.
                /// </summary>
                public List<Logic.NFeature.Guild.AttendacneGuilder> SortedAttendanceGuilderList
                {
                    get
                    {
                        if (Logic.Static.Entity.User.Property.Guilder.Guild == null)
                        {
                            return null;
                        }

                        Sort();

                        return sortedAttendanceGuilderList;
                    }
                }

                /// <summary>
                /// Also sorted on every read; refreshed only while SortType is Banquet.
                /// </summary>
                public List<Logic.NFeature.Guild.GuildBanquet> SortedBanquetList
                {
                    get
                    {
                        if (Logic.Static.Entity.User.Property.Guilder.Guild == null)
                        {
                            return null;
                        }

                        Sort();

                        return sortedBanquetList;
                    }
                }

                /// <summary>
                /// Clears the chosen list and refills it from the guild's tree values before
                /// sorting, so removed entries drop out. List.Sort is not stable, so entries a
                /// comparer ties may swap order between sorts.
                /// </summary>
                void Sort()
                {
                    if (SortType == EGuildSortType.Guilder)
                    {
                        sortedGuilderList.Clear();
                        foreach (Logic.NFeature.Guild.Guilder guilder in Logic.Static.Entity.User.Property.Guilder.Guild.GuilderTree.Values)
                        {
                            sortedGuilderList.Add(guilder);
                        }

                        // Both branches sort with the same comparer; only the flag copied into it
                        // differs.
                        if (isRankDescendingOrder)
                        {
                            Guildercomparer.isRankDescendingOrder = true;
                            sortedGuilderList.Sort(Guildercomparer);
                        }
                        else
                        {
                            Guildercomparer.isRankDescendingOrder = false;
                            sortedGuilderList.Sort(Guildercomparer);
                        }
                    }
                    else if (SortType == EGuildSortType.Banquet)
                    {
                        sortedBanquetList.Clear();
                        foreach (Logic.NFeature.Guild.GuildBanquet banquet in Logic.Static.Entity.User.Property.Guilder.Guild.BanquetTree.Values)
                        {
                            sortedBanquetList.Add(banquet);
                        }

                        sortedBanquetList.Sort(Banquetcomparer);
                    }
                    else
                    {
                        sortedAttendanceGuilderList.Clear();
                        foreach (Logic.NFeature.Guild.AttendacneGuilder guilder in Logic.Static.Entity.User.Property.Guilder.Guild.AttendacneGuilderTree.Values)
                        {
                            sortedAttendanceGuilderList.Add(guilder);
                        }

                        sortedAttendanceGuilderList.Sort(Attendancecomparer);
                    }
                }

                /// <summary>
                /// Gives 1-based ranks in list order, so ties still get distinct ranks: three
                /// members become 1, 2 and 3.
                /// </summary>
                void SetRank()
                {
                    int rank = 1;
                    foreach (Logic.NFeature.Guild.Guilder guilder in sortedGuilderList)
                    {
                        guilder.rank = rank++;
                    }
                }

                /// <summary>
                /// Orders guild members for the member list; a negative result places left first.
                /// </summary>
                public class GuilderComparer : IComparer<Logic.NFeature.Guild.Guilder>
                {
                    public bool isRankDescendingOrder = false;

                    public int Compare(Logic.NFeature.Guild.Guilder left, Logic.NFeature.Guild.Guilder right)
                    {
                        // Points mode orders by higher point, then earlier UpdatePointTime, then
                        // members with viewData before those without, then higher level index,
                        // then lower charNo. For points 50 and 30, the 50 comes first.
                        if (isRankDescendingOrder)
                        {
                            if (left.point < right.point)
                            {
                                return 1;
                            }
                            else if (left.point > right.point)
                            {
                                return -1;
                            }
                            else
                            {
                                if (left.UpdatePointTime < right.UpdatePointTime)
                                {
                                    return -1;
                                }
                                else if (left.UpdatePointTime > right.UpdatePointTime)
                                {
                                    return 1;
                                }
                                else
                                {
                                    // These null checks run before the level comparison
                                    // dereferences viewData; two nulls tie.
                                    if (left.viewData == null && right.viewData != null)
                                    {
                                        return 1;
                                    }
                                    else if (left.viewData != null && right.viewData == null)
                                    {
                                        return -1;
                                    }
                                    else if (left.viewData == null && right.viewData == null)
                                    {
                                        return 0;
                                    }

                                    if (left.viewData.level.Level.Index.Value < right.viewData.level.Level.Index.Value)
                                    {
                                        return 1;
                                    }
                                    else if (left.viewData.level.Level.Index.Value > right.viewData.level.Level.Index.Value)
                                    {
                                        return -1;
                                    }
                                    else
                                    {
                                        if (left.charNo < right.charNo)
                                        {
                                            return -1;
                                        }
                                        else if (left.charNo > right.charNo)
                                        {
                                            return 1;
                                        }
                                        else
                                        {
                                            return 0;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Default mode puts online members first, then IsNoRecognize grades
                            // ahead of the rest, then viewData presence and higher level index.
                            // There is no charNo tie-break here, so otherwise-equal members return
                            // 0.
                            if (left.online == false && right.online == true)
                            {
                                return 1;
                            }
                            else if (left.online == true && right.online == false)
                            {
                                return -1;
                            }
                            else
                            {
                                // Returning 1 when only right is IsNoRecognize places right first,
                                // so IsNoRecognize entries lead.
                                if (right.grade == Logic.NFeature.Guild.Guilder.EGrade.IsNoRecognize && left.grade != Logic.NFeature.Guild.Guilder.EGrade.IsNoRecognize)
                                {
                                    return 1;
                                }
                                else if (left.grade == Logic.NFeature.Guild.Guilder.EGrade.IsNoRecognize && right.grade != Logic.NFeature.Guild.Guilder.EGrade.IsNoRecognize)
                                {
                                    return -1;
                                }
                                else
                                {
                                    if (left.viewData == null && right.viewData != null)
                                    {
                                        return 1;
                                    }
                                    else if (left.viewData != null && right.viewData == null)
                                    {
                                        return -1;
                                    }
                                    else if (left.viewData == null && right.viewData == null)
                                    {
                                        return 0;
                                    }

                                    if (left.viewData.level.Level.Index.Value < right.viewData.level.Level.Index.Value)
                                    {
                                        return 1;
                                    }
                                    else if (left.viewData.level.Level.Index.Value > right.viewData.level.Level.Index.Value)
                                    {
                                        return -1;
                                    }
                                    return 0;
                                }
                            }
                        }
                    }
                }

                /// <summary>
                /// Orders attendance entries by attendanceTime, earliest first.
                /// </summary>
                public class AttendanceComparer : IComparer<Logic.NFeature.Guild.AttendacneGuilder>
                {
                    public bool isRankDescendingOrder = false;

                    public int Compare(Logic.NFeature.Guild.AttendacneGuilder left, Logic.NFeature.Guild.AttendacneGuilder right)
                    {
                        if (left.attendanceTime < right.attendanceTime)
                        {
                            return -1;
                        }
                        else if (left.attendanceTime > right.attendanceTime)
                        {
                            return 1;
                        }

                        return 0;
                    }
                }

                /// <summary>
                /// Orders banquets by endTime, latest first: the side with the smaller endTime
                /// returns 1 and goes after.
                /// </summary>
                public class BanquetComparer : IComparer<Logic.NFeature.Guild.GuildBanquet>
                {
                    public bool isRankDescendingOrder = false;

                    public int Compare(Logic.NFeature.Guild.GuildBanquet left, Logic.NFeature.Guild.GuildBanquet right)
                    {
                        if (left.endTime < right.endTime)
                        {
                            return 1;
                        }
                        else if (left.endTime > right.endTime)
                        {
                            return -1;
                        }
                        return 0;
                    }
                }
            }
        }
    }
}
