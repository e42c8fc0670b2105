/*
 * Reads the TimeSlow table and exposes its first row as one settings object. The loader fills the
 * two Integer columns. After linking, Extend converts them into the plain fields on that row and
 * stores the row in Static.Instance.Flyweight, which stays null if the table has no rows.
 */
namespace Logic.NTable.NFlyweight.NWorld {
		public class TimeSlow {
		[Swift.Infra.NFlyweight.Flyweight("TimeSlow")]
		public class Flyweight : Swift.Infra.NFlyweight.AFlyweight {
			public Swift.Infra.NFlyweight.Integer TimeScale;
			public Swift.Infra.NFlyweight.Integer TimeLength;
			/// <summary>
			/// Set from TimeScale in OnAfterLink and stays 0 until that hook runs.
			/// </summary>
			public float timeScale;
			public int timeLength;
			
			public Flyweight() {
				this.TimeScale = new Swift.Infra.NFlyweight.Integer("TimeScale", this);
				this.TimeLength = new Swift.Infra.NFlyweight.Integer("TimeLength", this);
				// Bounds of 1 to 1000 keep the derived timeScale between 0.001f and 1.0f.
				this.TimeScale.SetMin(1);
				this.TimeScale.SetMax(1000);
			}
		}
		
		private class Extend : Swift.Infra.NFlyweight.IExtend {
			public Extend() {
			}
			
			public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row) {
			}
			
			public void OnAfterLink() {
				foreach(Swift.Infra.NFlyweight.AFlyweight element in Logic.NTable.NFlyweight.NWorld.TimeSlow.Static.Instance.Container) {
					Logic.NTable.NFlyweight.NWorld.TimeSlow.Flyweight flyweight = (element as Logic.NTable.NFlyweight.NWorld.TimeSlow.Flyweight);
					// Dividing by 1000.0f turns the stored integer into a fraction, so a stored
					// 250 gives 0.25f.
					flyweight.timeScale = ((float)(flyweight.TimeScale.Value / 1000.0f));
					flyweight.timeLength = flyweight.TimeLength.Value;
					Logic.NTable.NFlyweight.NWorld.TimeSlow.Static.Instance.Flyweight = flyweight;
					// Stops after the first element, so any later rows never change the settings.
					break;
				}
			}
			
			public void OnAfterValidate() {
			}
		}
		
		public class Static : Swift.Infra.NFlyweight.Facade<Logic.NTable.NFlyweight.NWorld.TimeSlow.Flyweight> {
			private static Logic.NTable.NFlyweight.NWorld.TimeSlow.Static instance = new Logic.NTable.NFlyweight.NWorld.TimeSlow.Static();
			
			public Static() : 
					base(new Logic.NTable.NFlyweight.NWorld.TimeSlow.Extend()) {
			}
			
			public static Logic.NTable.NFlyweight.NWorld.TimeSlow.Static Instance {
				get {
					return instance;
				}
			}
			
			public Logic.NTable.NFlyweight.NWorld.TimeSlow.Flyweight Flyweight {
				get;
				set;
			}
		}
	}
}
