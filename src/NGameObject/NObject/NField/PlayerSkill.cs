/*
 * Holds state for a player's skill use: the skill flyweight, its target, timing ticks and a list
 * of state elements. The only member exposed is a queue of `IAlarm` entries, each carrying a tick
 * and a callback.
 */
#region Usings

using Logic.NTable.NFlyweight.NBattle.NSkill;
using System.Collections.Generic;
using Swift.Infra;
using StateElement = Logic.NTable.NFlyweight.NBattle.NSkill.Active.StateElement;
using Logic.NFeature.NResult;

#endregion

namespace NGameObject.NObject.NField
{
    public class PlayerSkill
    {
        private class State
        {
            public int count { get; set; }
            public StateElement flyweight { get; set; }
        }

        /// <summary>
        /// An alarm exposes the tick it belongs to and the action `OnAlarm` runs.
        /// </summary>
        public interface IAlarm
        {
            ulong Tick { get; }
            void OnAlarm();
        }

        private ulong openTick;
        private ulong stateTick;
        private uint stateTimeLength;

        private Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight;
        private Logic.NFeature.NResult.Target target;
        private bool useTarget;
        private bool skipActivator;
        private int skipActivatorTimelength;

        private List<StateElement> stateList = new List<StateElement>();
        private State currentState = new State();

        private Queue<IAlarm> alarmQueue = new Queue<IAlarm>();

        /// <summary>
        /// Returns the live queue itself, so callers enqueue and dequeue alarms on it directly.
        /// </summary>
        public Queue<IAlarm> AlarmQueue
        {
            get
            {
                return alarmQueue;
            }
        }

        public PlayerSkill()
        {

        }
    }

}
