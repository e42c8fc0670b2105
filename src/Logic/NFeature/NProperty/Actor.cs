/*
 * Holds an actor's table row, its current 64-bit health and mana, and a set of developer option
 * flags. Deserialize and DeserializeEnter read health and then mana from the reader, and Serialize
 * writes the same two values as XML.
 */
namespace Logic.NFeature.NProperty {
	#region Inner Classes

	using System.Xml;
	using Swift.Infra;
	using Swift.Infra.IO;

	#endregion

	public class Actor {
		public Logic.NTable.NSubFlyweight.Actor.BinaryFlyweight Flyweight {
			get;
			set;
		}
        
		public long Health64 {
			get;
			set;
		}
		
		public int Mana {
			get;
			set;
		}

		public DevStock DevOptionStock = new DevStock();
		
		/// <summary>
		/// All four flags start false, and Clear sets them back to false.
		/// </summary>
		public class DevStock {
			public bool PassElite = false;
			public bool SkipCooltime = false;
			public bool AutoQuestNavigation = false;
			public bool AutoQuestBot = false;

			public void Clear() {
				this.PassElite = false;
				this.SkipCooltime = false;
				this.AutoQuestNavigation = false;
				this.AutoQuestBot = false;
			}
		}

		public Actor() {
			
		}

		public void Deserialize(AReader reader) {
			const bool BOOL = true;
			bool __brv;

			__brv = reader.Read(out long health64);
			__brv = reader.Read(out int mana);
			Trace.Assert(BOOL == __brv);

			this.Health64 = health64;
			this.Mana = mana;
		}

		public void DeserializeEnter(AReader reader) {
			this.Deserialize(reader);
		}
		
		public void Serialize(XmlWriter xmlWriter) {
			using (XmlFormatter serializer = new XmlFormatter(xmlWriter, this)) {
				serializer.Write("Health64", this.Health64);
				serializer.Write("Mana", this.Mana);
			}
		}
	}
}
