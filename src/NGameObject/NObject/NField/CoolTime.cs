/*
 * Tracks cooldown timers by integer handle and keeps a separate table of skill flyweights keyed by
 * skill index. Each Info stores a start and end tick from Environment.TickCount and works out its
 * state, remaining time and progress ratio on every read, so nothing needs to be ticked. Regist
 * adds an Info or replaces the one for that handle. DecreaseEndTick, Cancel and IsProgress then
 * act on the entry by handle. Finished entries stay in the dictionary until Unregist removes them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Logic.NTable.NFlyweight.NBattle.NSkill;

namespace NGameObject.NObject.NField
{
    public class CoolTime
    {
        public class Info
        {
            public enum EState
            {
                Progress,
                Cancel,
                Finish
            }

            private int startTick;
            private int endTick;
            private int tickLength;

            public bool IsCancel;

            public Info(int startTick, int endTick)
            {
                // If start is after end, startTick, endTick and tickLength all keep their default
                // of 0.
                if (startTick > endTick) return;

                this.startTick = startTick;
                this.endTick = endTick;
                this.tickLength = this.endTick - this.startTick;
            }

            public EState State
            {
                get
                {
                    // Finish is tested before cancel, so a cancelled cooldown whose end tick has
                    // passed reports Finish. A tick equal to endTick still counts as Progress.
                    if (endTick < Environment.TickCount) return EState.Finish;
                    if (IsCancel) return EState.Cancel;

                    return EState.Progress;
                }
            }

            public long RemainTick
            {
                // The cast to long happens before the subtraction, and the result turns negative
                // once the end has passed. For example, end 5000 at tick 5200 gives -200.
                get { return (long) endTick - Environment.TickCount; }
            }

            public float Ratio
            {
                // Elapsed time over the original length. For example, start 1000 and end 3000 give
                // 0.5 at tick 2000. Shortening the end tick does not change tickLength, so a
                // shortened cooldown finishes before the ratio reaches 1.
                get { return (float) (Environment.TickCount - startTick)/tickLength; }
            }

            public void DecreaseEndTick(int timeLength)
            {
                // Only endTick moves, while startTick and tickLength keep their values.
                endTick -= timeLength;
            }
        }

        private Dictionary<int, Info> dicCoolTime = new Dictionary<int, Info>();
        private Dictionary<ushort, Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight> keepSkillTree = new Dictionary<ushort, Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight>();


        public Dictionary<ushort, Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight> KeepSkillTree
        {
            get { return keepSkillTree; }
        }

        /// <summary>
        /// An existing entry for the handle is replaced rather than making Dictionary.Add throw.
        /// </summary>
        public void Regist(int handle, Info info)
        {
            Info old;
            bool isFind = dicCoolTime.TryGetValue(handle, out old);
            if (isFind)
            {
                dicCoolTime[handle] = info;
                return;
            }

            dicCoolTime.Add(handle, info);
        }

        public void Unregist(int handle)
        {
            dicCoolTime.Remove(handle);
        }

        /// <summary>
        /// Returns false for an unknown handle. Otherwise it shortens that cooldown and returns
        /// true.
        /// </summary>
        public bool DecreaseEndTick(int handle, int decreaseTimeLength)
        {
            Info info = null;
            if (!dicCoolTime.TryGetValue(handle, out info))
            {
                return false;
            }

            info.DecreaseEndTick(decreaseTimeLength);

            return true;
        }

        public void Cancel(int handle)
        {
            Info info = null;
            bool isFind = dicCoolTime.TryGetValue(handle, out info);
            if (!isFind) return;

            info.IsCancel = true;
        }

        public bool IsProgress(int handle)
        {
            Info info;
            bool isFind = dicCoolTime.TryGetValue(handle, out info);
            if (!isFind) return false;

            // Cancelled and finished cooldowns both count as not in progress.
            if (info.State != Info.EState.Progress) return false;

            return true;
        }

        public Dictionary<int, Info>.Enumerator GetEnumerator()
        {
            return dicCoolTime.GetEnumerator();
        }

        public bool InsertKeepSkill(Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skillFlyweight)
        {
            // A duplicate index returns false and keeps the flyweight that was inserted first.
            if (keepSkillTree.ContainsKey(skillFlyweight.Index)) return false;

            keepSkillTree.Add(skillFlyweight.Index, skillFlyweight);
            return true;
        }

        public bool RemoveKeepSkill(ushort skillIndex)
        {
            return keepSkillTree.Remove(skillIndex);
        }
    }
}
