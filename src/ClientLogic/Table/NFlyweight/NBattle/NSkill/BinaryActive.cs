/*
 * Holds the compact, sheet-free form of a skill's active settings and converts it to and from a
 * binary stream. Serialize reads a sheet-side Active and writes a null flag, then the jump flag, a
 * state count and one order/activator-handle pair per state. Deserialize reads the same fields
 * back in the same order into a BinaryActive. Activators travel as numeric handles and become
 * flyweights only when StateElement.Activator is first read.
 */
using System.Collections.Generic;
using Swift.Infra.IO;

namespace ClientLogic.Table.NFlyweight.NBattle.NSkill
{
    public class BinaryActive
    {
		/// <summary>
		/// One state entry: its order plus the numeric handle of its activator, which is resolved
		/// lazily.
		/// </summary>
		public class StateElement
		{
			public int Order;
			public ushort activatorHandleIndex;
			private Activator.BinaryFlyweight activator = null;
			public Activator.BinaryFlyweight Activator
			{
				get
				{
					// Looks the handle up on first use and caches a hit; while the result is null,
					// each access repeats the lookup.
					if (activator == null)
						ClientLogic.Table.NFlyweight.NBattle.NSkill.Activator.Static.Instance.HandleIndexContainer.TryGetValue(activatorHandleIndex, out activator);
					return activator;
				}
			}
		}

		public bool Null = false;
		public bool Jump = false;
		public List<StateElement> State = new List<StateElement>();

        public static void Serialize(Active flyweight, Swift.Infra.IO.AWriter writer)
        {
            bool Null = flyweight.Null;
            writer.Write(Null);
            // A null Active writes only this flag, and Deserialize stops right after reading it,
            // so the two must stay in step.
            if (Null)
                return;
            bool Jump = flyweight.Jump.Value;
            writer.Write(Jump);
            int Count = flyweight.State.Count;
            writer.Write(Count);
            foreach (Active.StateElement element in flyweight.State)
            {
                int Order = element.Order.Value;
                // A missing activator is written as handle 0.
                ushort Activator = element.Activator.Flyweight == null ? (ushort)0 : element.Activator.Flyweight.handleIndex;
                writer.Write(Order);
                writer.Write(Activator);
            }
        }

        public static void Deserialize(BinaryActive flyweight, Swift.Infra.IO.AReader reader)
        {
            bool Null;
            reader.Read(out Null);
            flyweight.Null = Null;
            // When the flag is set, Jump stays false and State stays empty.
            if (flyweight.Null)
                return;
            bool Jump;
            reader.Read(out Jump);
            flyweight.Jump = Jump;
            int Count;
            reader.Read(out Count);
            for (int i = 0; i < Count; i++)
            {
                int Order;
                reader.Read(out Order);
                ushort Activator;
                reader.Read(out Activator);
                StateElement element = new StateElement();
                element.Order = Order;
                element.activatorHandleIndex = Activator;
                flyweight.State.Add(element);
            }
        }
    }
}
