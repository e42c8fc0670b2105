/*
 * Registers the UpgradeAdditional sheet with a flyweight that has no columns and hooks that all
 * return at once. Its Static singleton also owns a BinaryContainer of column-less BinaryFlyweight
 * entries and installs a Serializer whose four methods do nothing.
 */
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using Swift.Infra.IO;

namespace Logic.NTable.NFlyweight.NUpgrade {
	public class Additional {
		[Flyweight("UpgradeAdditional")]
		public class Flyweight : AFlyweight {
		}
		
		private class Extend : IExtend {
			public Extend() { }

			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row) {
				return;
			}

			public void OnAfterLink() {
				return;
			}

			public void OnAfterValidate() {
				return;
			}
		}

		public class BinaryFlyweight {
		}
			
		public class Serializer : ISerializer {
			public Serializer() { }

			public void Serialize(AWriter writer){ return; }
			public void Deserialize(AReader reader){ return; }
			public void Link(){ return; }
			public void Validate(){ return; }
		}
		
		#region Static
		public class Static : Facade<Additional.Flyweight> {
			/// <summary>
			/// Created empty in the constructor; nothing in this class adds entries.
			/// </summary>
			public BinaryContainer<Additional.BinaryFlyweight> BinaryContainer { get; private set; }
			
			private static Additional.Static instance = new Additional.Static();
			public static Additional.Static Instance { get { return instance; } }
			
			public Static() : base(new Additional.Extend()) {
				this.BinaryContainer = new BinaryContainer<Additional.BinaryFlyweight>();
				SetSerializer(new Additional.Serializer());
			}
		}
		#endregion
	}
}
