/*
 * Stores maintenance notices, each with two flags and an absolute start and end time, and
 * classifies a notice against a given current time. InsertNotify turns a start and a length into
 * an end time. GetNotifyState reports reserve, valid or Invalid, and Clear resets both lists and
 * the focused notice.
 */
using System.Collections.Generic;

namespace NGameObject
{
    namespace NObject
    {
        namespace NField
        {
            public class Maintenance
            {
                public class Notify
                {
                    public enum EState
                    {
                        Invalid = 0,
                        valid  = 1,
                        reserve = 2,
                    }

                    public Notify(bool isCountDown, bool isForce, float startTime, float endTime)
                    {
                        IsCountDown = isCountDown;
                        IsForce     = isForce;
                        StartTime   = startTime;
                        EndTime     = endTime;
                    }

                    /// <summary>
                    /// Values are fixed at construction; all setters are private.
                    /// </summary>
                    public bool IsCountDown
                    { get; private set; }
                    public bool IsForce
                    { get; private set; }
                    public float StartTime
                    { get; private set; }
                    public float EndTime
                    { get; private set; }
                }

                List<Notify> notifyList = new List<Notify>();
                /// <summary>
                /// Nothing here adds to this list; callers fill it through RemoveNotifyList, and
                /// Clear empties it.
                /// </summary>
                List<Notify> removeNotifyList = new List<Notify>();

                public List<Notify> NotifyList
                {
                    get { return notifyList; }
                }
                public List<Notify> RemoveNotifyList
                {
                    get { return removeNotifyList; }
                }
                public Notify FocusInfo
                {
                    get;
                    set;
                }

                /// <summary>
                /// Stores an end time rather than a length: start 100 with length 60 ends at 160.
                /// </summary>
                public void InsertNotify(bool isCountDown, bool isForce, float startTime, float timeLength)
                {
                    Notify notify = new Notify(isCountDown, isForce,  startTime, startTime + timeLength);
                    notifyList.Add(notify);
                }

                public void Clear()
                {
                    notifyList.Clear();
                    removeNotifyList.Clear();
                    FocusInfo = null;
                }

                /// <summary>
                /// Valid includes both bounds. With start 100 and end 160, time 99 gives reserve,
                /// 100 and 160 give valid, and 161 gives Invalid.
                /// </summary>
                public Notify.EState GetNotifyState(Notify notify, float currentTime)
                {
                    if (notify.StartTime > currentTime)
                    {
                        return Notify.EState.reserve;
                    }
                    else if (notify.EndTime < currentTime)
                    {
                        return Notify.EState.Invalid;
                    }
                    else
                    {
                        return Notify.EState.valid;
                    }
                }
            }
        }
    }
}
