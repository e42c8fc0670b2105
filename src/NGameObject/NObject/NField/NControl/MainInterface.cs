/*
 * Holds the main interface state: three free-gacha flags, a list of nearby agents and two task
 * maps keyed by int. It also exposes the main interface control.
 */
using System.Collections.Generic;

namespace NGameObject.NObject.NField.NControl
{
    public class MainInterface : AObjectControl
    {
        public bool IsWeaponGachaFree = false;
        public bool IsArmorGachaFree = false;
        public bool IsAccGachaFree = false;

        /// <summary>
        /// Created once and never replaced, since there is no setter. NearNPCList hands out this
        /// same list, so changes made through it happen in place.
        /// </summary>
        private List<Agent> nearNPCList = new List<Agent>();
        public List<Agent> NearNPCList
        {
            get { return nearNPCList; }
        }

        /// <summary>
        /// As with the NPC list, the reference cannot be swapped but the contents can be changed
        /// through DutyTree.
        /// </summary>
        private Dictionary<int, Logic.NFeature.NProperty.Duty.Task> dutyTree = new Dictionary<int, Logic.NFeature.NProperty.Duty.Task>();
        public Dictionary<int, Logic.NFeature.NProperty.Duty.Task> DutyTree { get { return dutyTree; } }

        /// <summary>
        /// Same pattern for event tasks: a fixed map whose entries can be edited through
        /// EventDutyTree.
        /// </summary>
        private Dictionary<int, Logic.NFeature.NProperty.EventDuty.Task> eventDutyTree = new Dictionary<int, Logic.NFeature.NProperty.EventDuty.Task>();
        public Dictionary<int, Logic.NFeature.NProperty.EventDuty.Task> EventDutyTree { get { return eventDutyTree; } }

        public NGameObject.NControl.MainInterface Control
        {
            get { return this.GetControl() as NGameObject.NControl.MainInterface; }
        }
    }
}
