/*
 * Holds twelve named integer indices that default to 0 through 11, and Loader may override them
 * from configuration. A static lookup maps an index back to its name. Loader parses the raw data
 * into the Config of the shared Static.StandAction instance and writes each matched key's value,
 * converted with Convert.ToInt32, into that instance. Unknown keys are ignored, and a repeated key
 * keeps its last value.
 */
namespace Logic.NConfig
{
	using System;

	public class StandAction
	{
		public StandAction()
		{
			Normal = 0;
			ExtendIndex = 1;
			WarpStart = 2;
			WarpEnd = 3;
			Revive = 4;
			PetBored = 5;
			PetDefeat = 6;
			PetAttack = 7;
			PetChat = 8;
			Regen = 9;
			Teleport = 10;
			Disappear = 11;
		}

		public int Normal { get; set; }
		public int ExtendIndex { get; set; }
		public int WarpStart { get; set; }
		public int WarpEnd { get; set; }
		public int Revive { get; set; }
		public int PetBored { get; set; }
		public int PetDefeat { get; set; }
		public int PetAttack { get; set; }
		public int PetChat { get; set; }
		public int Regen { get; set; }
		public int Teleport { get; set; }
		public int Disappear { get; set; }

		/// <summary>
		/// This parser is separate from NService's; only the instance on Static.StandAction is fed
		/// by Loader.
		/// </summary>
		private Swift.Infra.NConfig.Config Config = new Swift.Infra.NConfig.Config();

		/// <summary>
		/// Uses fixed numbers, not the current property values. If Loader sets Revive to 20,
		/// GetName(20) returns an empty string while GetName(4) still returns "Revive". Any index
		/// outside 0..11 gives String.Empty.
		/// </summary>
		public static string GetName(int motionIndex)
		{
			switch (motionIndex)
			{
				case 0: return "Normal";
				case 1: return "ExtendIndex";
				case 2: return "WarpStart";
				case 3: return "WarpEnd";
				case 4: return "Revive";
				case 5: return "PetBored";
				case 6: return "PetDefeat";
				case 7: return "PetAttack";
				case 8: return "PetChat";
				case 9: return "Regen";
				case 10: return "Teleport";
				case 11: return "Disappear";
				default: return System.String.Empty;
			}
		}

		/// <summary>
		/// No range checks are made, so two names may end up with the same number. A value that
		/// Convert.ToInt32 can't convert throws and leaves later keys unread.
		/// </summary>
		public static void Loader(string rawData)
		{
			Static.StandAction.Config.Loader(rawData);

			foreach (Swift.Infra.NConfig.Config.Flyweight flyweight in Static.StandAction.Config.FlyweightList)
			{
				if ("Normal" == flyweight.key)
				{
					Static.StandAction.Normal = System.Convert.ToInt32(flyweight.value);
				}
				else if ("ExtendIndex" == flyweight.key)
				{
					Static.StandAction.ExtendIndex = System.Convert.ToInt32(flyweight.value);
				}
				else if ("WarpStart" == flyweight.key)
				{
					Static.StandAction.WarpStart = System.Convert.ToInt32(flyweight.value);
				}
				else if ("WarpEnd" == flyweight.key)
				{
					Static.StandAction.WarpEnd = System.Convert.ToInt32(flyweight.value);
				}
				else if ("Revive" == flyweight.key)
				{
					Static.StandAction.Revive = System.Convert.ToInt32(flyweight.value);
				}
				else if ("PetBored" == flyweight.key)
				{
					Static.StandAction.PetBored = System.Convert.ToInt32(flyweight.value);
				}
				else if ("PetDefeat" == flyweight.key)
				{
					Static.StandAction.PetDefeat = System.Convert.ToInt32(flyweight.value);
				}
				else if ("PetAttack" == flyweight.key)
				{
					Static.StandAction.PetAttack = System.Convert.ToInt32(flyweight.value);
				}
				else if ("PetChat" == flyweight.key)
				{
					Static.StandAction.PetChat = System.Convert.ToInt32(flyweight.value);
				}
				else if ("Regen" == flyweight.key)
				{
					Static.StandAction.Regen = System.Convert.ToInt32(flyweight.value);
				}
				else if ("Teleport" == flyweight.key)
				{
					Static.StandAction.Teleport = System.Convert.ToInt32(flyweight.value);
				}
				else if ("Disappear" == flyweight.key)
				{
					Static.StandAction.Disappear = System.Convert.ToInt32(flyweight.value);
				}
			}
		}
	}
}
