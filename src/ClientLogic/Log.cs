/*
 * Keeps three static, capped in-memory string logs that Log's properties share process-wide.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ClientLogic
{
    public class Log
    {
        private static LogList _actionClientLog = new LogList();
        private static LogList _actionServerLog = new LogList();
        private static LogList _serverLog = new LogList();

        public static LogList ActionClientLog { get { return _actionClientLog; } }
        public static LogList ActionServerLog { get { return _actionServerLog; } }
        public static LogList ServerLog { get { return _serverLog; } }
    }

    public class LogList : IEnumerable<string>
    {
        private int _limitCount = 100;

        private List<string> listLog = new List<string>();

        IEnumerator IEnumerable.GetEnumerator() { return listLog.GetEnumerator(); }

        public int LimitCount { get { return _limitCount; } set { _limitCount = value; } }
        public int Count { get { return listLog.Count; } }
        /// <summary>
        /// Returns the live list, so changes made through it bypass the cap that Add enforces.
        /// </summary>
        public List<string> ListLog { get { return listLog; } }

        public IEnumerator<string> GetEnumerator() { return listLog.GetEnumerator(); }

        /// <summary>
        /// Once Count reaches LimitCount, the oldest entry at index 0 is dropped before appending,
        /// so a limit of 100 keeps the latest 100. Lowering the limit below Count does not shrink
        /// the list, since each Add removes only one entry.
        /// </summary>
        public void Add(string log)
        {
            if (listLog.Count < _limitCount)
                listLog.Add(log);
            else
            {
                listLog.RemoveAt(0);
                listLog.Add(log);
            }
        }

        /// <summary>
        /// Returns the oldest kept entry, or an empty string when nothing is logged.
        /// </summary>
        public string GetFirst()
        {
            if (0 == listLog.Count)
                return string.Empty;

            return listLog[0];
        }

        public void Clear()
        {
            listLog.Clear();
        }
    }
}
