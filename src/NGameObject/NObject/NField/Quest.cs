/*
 * Holds the client's quest lists (complete, in progress, startable and drawnear) together with one
 * recommendation, and rebuilds them lazily. Setting Refresh marks them stale. The first read of
 * any list or of Recommend then calls SelectQuestList once with all four lists and the
 * recommendation, clears Refresh, and stores the call's result in NewArrival. Alarm dictionaries
 * and the next event update time are plain stored state: this class only hands them out.
 */
namespace NGameObject.NObject.NField {
    using global::System;
    using global::System.Collections.Generic;

    public class Quest {
        /// <summary>
        /// These four lists are handed to SelectQuestList on every rebuild. The getters return
        /// these same list objects, so a reference a caller kept will show new contents after a
        /// later refresh.
        /// </summary>
        private List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> completeList = new List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight>();
        private List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> processList = new List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight>();
        private List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> startList = new List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight>();
        private List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> drawnearList = new List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight>();

        public ulong Frame { get; set; }

        public bool Refresh { get; set; }

        public bool NewArrival { get; set; }

        public Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight QuickCoinshopTask { get; set; }

        /// <summary>
        /// This single instance is reused and passed to SelectQuestList alongside the lists, so one
        /// rebuild covers both the lists and the recommendation.
        /// </summary>
        TRecommend recommend = new TRecommend();
        public TRecommend Recommend {
            get {
                // Refresh is cleared before the rebuild call, so a read of another getter during
                // SelectQuestList does not start a second rebuild.
                if (Refresh) {
                    Refresh = false;
                    NewArrival = NGameProcess.NField.NFunction.Quest.SelectQuestList(this.completeList, this.processList, this.startList, this.drawnearList, this.recommend);
                }
                return this.recommend;
            }
        }

        /// <summary>
        /// Keeps two separate slots: a recommended task with its weight, and an event task with its
        /// update time. The setters are private, so only Set, SetEvent and Clear change them.
        /// </summary>
        public class TRecommend {
            public Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight Task { get; private set; }

            public EWeight Weight { get; private set; }

            public Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight EventTask { get; private set; }

            public DateTime EventTaskLastUpdateTick { get; private set; }

            public TRecommend() {
            }

            public void Set(Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task, EWeight weight) {
                this.Task = task;
                this.Weight = weight;
            }

            public void SetEvent(Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight eventTask, DateTime lastUpdateTick) {
                this.EventTask = eventTask;
                this.EventTaskLastUpdateTick = lastUpdateTick;
            }

            /// <summary>
            /// Resets both tasks and the weight but leaves EventTaskLastUpdateTick at its previous
            /// value.
            /// </summary>
            public void Clear() {
                this.Task = null;
                this.EventTask = null;
                this.Weight = EWeight.None;
            }

            /// <summary>
            /// None is the value Clear restores. The remaining members follow the four list kinds,
            /// in the order Drawnear, Startable, Process, Complete.
            /// </summary>
            public enum EWeight {
                None,
                Drawnear,
                Startable,
                Process,
                Complete,
            }
        }

        /// <summary>
        /// The getters below hand out the live dictionaries, so callers add and remove entries
        /// directly. The sorted one enumerates in ascending ushort key order; the plain ones have
        /// no defined order.
        /// </summary>
        SortedDictionary<ushort, Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> sortedAlarmTree = new SortedDictionary<ushort, Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight>();
        public SortedDictionary<ushort, Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> SortedAlarmTree {
            get { return this.sortedAlarmTree; }
        }

        Dictionary<ushort, Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> alarmTree = new Dictionary<ushort, Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight>();
        public Dictionary<ushort, Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> AlarmTree {
            get { return this.alarmTree; }
        }

        Dictionary<ushort, Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> alarmSkipTree = new Dictionary<ushort, Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight>();
        public Dictionary<ushort, Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> AlarmSkipTree {
            get { return this.alarmSkipTree; }
        }

        /// <summary>
        /// Each list getter repeats the same stale check, so whichever member is read first after
        /// Refresh is set does the rebuild, and the rest read the fresh results.
        /// </summary>
        public List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> CompleteList {
            get {
                if (Refresh) {
                    Refresh = false;
                    NewArrival = NGameProcess.NField.NFunction.Quest.SelectQuestList(this.completeList, this.processList, this.startList, this.drawnearList, this.recommend);
                }
                return this.completeList;
            }
        }

        public List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> ProcessList {
            get {
                if (Refresh) {
                    Refresh = false;
                    NewArrival = NGameProcess.NField.NFunction.Quest.SelectQuestList(this.completeList, this.processList, this.startList, this.drawnearList, this.recommend);
                }
                return this.processList;
            }
        }

        public List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> StartList {
            get {
                if (Refresh) {
                    Refresh = false;
                    NewArrival = NGameProcess.NField.NFunction.Quest.SelectQuestList(this.completeList, this.processList, this.startList, this.drawnearList, this.recommend);
                }
                return this.startList;
            }
        }
        public List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> DrawnearList {
            get {
                if (Refresh) {
                    Refresh = false;
                    NewArrival = NGameProcess.NField.NFunction.Quest.SelectQuestList(this.completeList, this.processList, this.startList, this.drawnearList, this.recommend);
                }
                return this.drawnearList;
            }
        }
        /// <summary>
        /// Starts at DateTime.MaxValue, so until it is set, any real time compares as earlier than
        /// it.
        /// </summary>
        DateTime nextEventUpdateTime = DateTime.MaxValue;
        public DateTime NextEventUpdateTime {
            get { return this.nextEventUpdateTime; }
            set { this.nextEventUpdateTime = value; }
        }
    }
}
