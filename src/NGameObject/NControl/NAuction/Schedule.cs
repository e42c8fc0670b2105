using System;
using System.Collections.Generic;

namespace NGameObject.NControl.NAuction
{
    /// <summary>
    /// Requests of a search that wait their turn; IsTask tells whether one still waits.
    /// </summary>
    public class Schedule
    {
        private readonly Queue<Action> taskQueue = new Queue<Action>();

        public bool IsTask
        {
            get { return 0 < taskQueue.Count; }
        }
    }
}
