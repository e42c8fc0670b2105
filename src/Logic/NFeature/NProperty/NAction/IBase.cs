/*
 * Sets the contract for body-movement actions on top of IWait: classification flags, a type byte
 * and a name, travel and look directions, a start tick and X, and an XML dump. KnockBack returns
 * Type 5, MoveDirection 2 and MoveTo 3.
 */
using System;

namespace Logic.NFeature.NProperty.NAction
{
    /// <summary>
    /// Body movement part of an action (stand, move, skill distance, vertical, ...).
    /// </summary>
    public abstract class IBase : IWait
    {
        public abstract bool IsActive { get; }
        public abstract bool IsHorizontal { get; }
        public abstract bool IsVertical { get; }
        public abstract bool IsOverwrite { get; }
        public abstract Byte Type { get; }
        public abstract String Name { get; }
        public abstract bool Direction { get; }
        public abstract bool LookDirection { get; }
        public abstract ulong FromTick { get; }
        public abstract int FromX { get; }

        /// <summary>
        /// These let a caller shift an action's start point or start time in place instead of
        /// creating a new action.
        /// </summary>
        public abstract void ReviseFromX(int fromX);
        public abstract void ReviseFromTick(ulong fromTick);
        public abstract void Serialize(System.Xml.XmlWriter xmlWriter);
    }
}
