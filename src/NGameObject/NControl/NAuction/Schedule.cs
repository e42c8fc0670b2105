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

        public void Add(Action task)
        {
            taskQueue.Enqueue(task);
        }

        /// <summary>
        /// Runs the next waiting request, if any.
        /// </summary>
        public void RunNext()
        {
            if (0 < taskQueue.Count)
                taskQueue.Dequeue()();
        }
    }
}
