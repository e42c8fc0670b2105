/*
 * Holds service-wide tunable numbers in three groups: timing values, a cost, and default client
 * options. Each group starts from its constructor defaults, and Loader then overwrites them.
 * Loader hands the raw text to this instance's Config parser and walks its flyweight list,
 * matching each key by exact string and converting the value with Convert.ToInt32. Values are
 * written into the shared instance exposed by Static.NService, not into a new object, so every
 * reader of that instance sees the loaded numbers from then on. Some option values are clamped to
 * a small range as they are read.
 */
namespace Logic.NConfig
{
	using System;

	public class NService
	{
		/// <summary>
		/// Constructor values are fallbacks: any key absent from the loaded data leaves them as set
		/// here. ExpeditionOpenDay is not assigned here and has no key in Loader, so it stays at
		/// the int default of 0.
		/// </summary>
		public class TInitTime
		{
			public TInitTime()
			{
				DailyDutyHour = 0;
				ExpeditionDungeonHour = 0;
				MiniDungeonHour = 4;
				MiniDungeonTicket = 3;
				NicknameChangeDay = 7;
				InitDailyDungeonHour = 0;
			}
			public int DailyDutyHour { get; set; }
			public int ExpeditionDungeonHour { get; set; }
			public int MiniDungeonHour { get; set; }
			public int MiniDungeonTicket { get; set; }
			public int NicknameChangeDay { get; set; }
			public int InitDailyDungeonHour { get; set; }
			public int ExpeditionOpenDay { get; set; }
		}

		public class TCost
		{
			public TCost()
			{
				// Slot stays 500 unless the data carries a Cost.Slot entry.
				Slot = 500;
			}

			public int Slot { get; set; }
		}

		/// <summary>
		/// The defaults here already sit inside the ranges Loader enforces. For example,
		/// Default_Option_2 = 4 is the top of its 0 to 4 range.
		/// </summary>
		public class TOption
		{
			public TOption()
			{
				Default_Option_0 = 2;
				Default_Option_1 = 2;
				Default_Option_2 = 4;
				Default_Option_3 = 2;
				Default_Option_4 = 2;
				Default_Option_5 = 2;

				Default_TextureQuality = 1;
				Default_BigDummyQuality = 0;
				Default_MyEffectQuality = 1;
				Default_OthersEffectQuality = 0;
				Default_Framerate = 1;
				Default_DamageEffectFont = 0;
				Default_MyEffectView = 0;
				Default_MyServantView = 0;
				Default_MyDamageFontView = 0;
			}

			public int Default_Option_0 { get; set; }
			public int Default_Option_1 { get; set; }
			public int Default_Option_2 { get; set; }
			public int Default_Option_3 { get; set; }
			public int Default_Option_4 { get; set; }
			public int Default_Option_5 { get; set; }
			public int Default_TextureQuality { get; set; }
			public int Default_BigDummyQuality { get; set; }
			public int Default_MyEffectQuality { get; set; }
			public int Default_OthersEffectQuality { get; set; }
			public int Default_Framerate { get; set; }
			public int Default_DamageEffectFont { get; set; }
			public int Default_MyEffectView { get; set; }
			public int Default_MyServantView { get; set; }
			public int Default_MyDamageFontView { get; set; }
		}

		/// <summary>
		/// Each NService owns its own parser, and Loader only ever uses the one on the
		/// Static.NService instance.
		/// </summary>
		private Swift.Infra.NConfig.Config Config = new Swift.Infra.NConfig.Config();

		private TInitTime initTime;
		private TCost cost;
		private TOption option;

		/// <summary>
		/// The three groups are created once and never replaced. The get-only properties below
		/// return these same objects, so callers and Loader change them in place.
		/// </summary>
		public NService()
		{
			initTime = new TInitTime();
			cost = new TCost();
			option = new TOption();
		}

		public TInitTime InitTime
		{
			get { return initTime; }
		}

		public TCost Cost
		{
			get { return cost; }
		}

		public TOption Option
		{
			get { return option; }
		}

		/// <summary>
		/// Keys not listed below are ignored. A repeated key is applied each time it appears, so
		/// the last occurrence wins. If a value can't be converted, Convert.ToInt32 throws and the
		/// loop stops: entries already processed stay applied and later ones are never read.
		/// </summary>
		public static void Loader(string rawData)
		{
			Static.NService.Config.Loader(rawData);

			foreach (Swift.Infra.NConfig.Config.Flyweight flyweight in Static.NService.Config.FlyweightList)
			{
				if ("InitTime.DailyDutyHour" == flyweight.key)
				{
					Static.NService.InitTime.DailyDutyHour = Convert.ToInt32(flyweight.value);
				}
				else if ("InitTime.ExpeditionDungeonHour" == flyweight.key)
				{
					Static.NService.InitTime.ExpeditionDungeonHour = Convert.ToInt32(flyweight.value);
				}
				else if ("InitTime.MiniDungeonHour" == flyweight.key)
				{
					Static.NService.InitTime.MiniDungeonHour = Convert.ToInt32(flyweight.value);
				}
				else if ("InitTime.MiniDungeonTicket" == flyweight.key)
				{
					Static.NService.InitTime.MiniDungeonTicket = Convert.ToInt32(flyweight.value);
				}
				else if ("InitTime.NicknameChangeDay" == flyweight.key)
				{
					Static.NService.InitTime.NicknameChangeDay = Convert.ToInt32(flyweight.value);
				}
				else if ("InitTime.InitDailyDungeonHour" == flyweight.key)
				{
					Static.NService.InitTime.InitDailyDungeonHour = Convert.ToInt32(flyweight.value);
				}
				else if ("Cost.Slot" == flyweight.key)
				{
					Static.NService.Cost.Slot = System.Convert.ToInt32(flyweight.value);
				}
				else if ("Option.Default_Option_0" == flyweight.key)
				{
					Static.NService.Option.Default_Option_0 = System.Convert.ToInt32(flyweight.value);

					// Default_Option_0 through Default_Option_5 are each clamped to 0..4 after
					// conversion: 7 becomes 4, -3 becomes 0, and 3 stays 3.
					if (0 > Static.NService.Option.Default_Option_0)
					{
						Static.NService.Option.Default_Option_0 = 0;
					}
					if (4 < Static.NService.Option.Default_Option_0)
					{
						Static.NService.Option.Default_Option_0 = 4;
					}
				}
				else if ("Option.Default_Option_1" == flyweight.key)
				{
					Static.NService.Option.Default_Option_1 = System.Convert.ToInt32(flyweight.value);

					if (0 > Static.NService.Option.Default_Option_1)
					{
						Static.NService.Option.Default_Option_1 = 0;
					}
					if (4 < Static.NService.Option.Default_Option_1)
					{
						Static.NService.Option.Default_Option_1 = 4;
					}
				}
				else if ("Option.Default_Option_2" == flyweight.key)
				{
					Static.NService.Option.Default_Option_2 = System.Convert.ToInt32(flyweight.value);

					if (0 > Static.NService.Option.Default_Option_2)
					{
						Static.NService.Option.Default_Option_2 = 0;
					}
					if (4 < Static.NService.Option.Default_Option_2)
					{
						Static.NService.Option.Default_Option_2 = 4;
					}
				}
				else if ("Option.Default_Option_3" == flyweight.key)
				{
					Static.NService.Option.Default_Option_3 = System.Convert.ToInt32(flyweight.value);

					if (0 > Static.NService.Option.Default_Option_3)
					{
						Static.NService.Option.Default_Option_3 = 0;
					}
					if (4 < Static.NService.Option.Default_Option_3)
					{
						Static.NService.Option.Default_Option_3 = 4;
					}
				}
				else if ("Option.Default_Option_4" == flyweight.key)
				{
					Static.NService.Option.Default_Option_4 = System.Convert.ToInt32(flyweight.value);

					if (0 > Static.NService.Option.Default_Option_4)
					{
						Static.NService.Option.Default_Option_4 = 0;
					}
					if (4 < Static.NService.Option.Default_Option_4)
					{
						Static.NService.Option.Default_Option_4 = 4;
					}
				}
				else if ("Option.Default_Option_5" == flyweight.key)
				{
					Static.NService.Option.Default_Option_5 = System.Convert.ToInt32(flyweight.value);

					if (0 > Static.NService.Option.Default_Option_5)
					{
						Static.NService.Option.Default_Option_5 = 0;
					}
					if (4 < Static.NService.Option.Default_Option_5)
					{
						Static.NService.Option.Default_Option_5 = 4;
					}
				}
				else if ("Option.Default_TextureQuality" == flyweight.key)
				{
					Static.NService.Option.Default_TextureQuality = System.Convert.ToInt32(flyweight.value);

					// Texture quality is clamped to 0..1, so 2 becomes 1 and -1 becomes 0.
					if (0 > Static.NService.Option.Default_TextureQuality)
					{
						Static.NService.Option.Default_TextureQuality = 0;
					}
					if (1 < Static.NService.Option.Default_TextureQuality)
					{
						Static.NService.Option.Default_TextureQuality = 1;
					}
				}
				else if ("BigDummyQuality" == flyweight.key)
				{
					// This key and the next three (MyEffectQuality, OthersEffectQuality,
					// Framerate) are matched without the Option. prefix, so the data must use the
					// bare name. Each is kept as a 0/1 switch: any value other than 1, such as 2
					// or -1, is stored as 0.
					Static.NService.Option.Default_BigDummyQuality = System.Convert.ToInt32(flyweight.value);

					if (1 != Static.NService.Option.Default_BigDummyQuality)
					{
						Static.NService.Option.Default_BigDummyQuality = 0;
					}
				}
				else if ("MyEffectQuality" == flyweight.key)
				{
					Static.NService.Option.Default_MyEffectQuality = System.Convert.ToInt32(flyweight.value);

					if (1 != Static.NService.Option.Default_MyEffectQuality)
					{
						Static.NService.Option.Default_MyEffectQuality = 0;
					}
				}
				else if ("OthersEffectQuality" == flyweight.key)
				{
					Static.NService.Option.Default_OthersEffectQuality = System.Convert.ToInt32(flyweight.value);

					if (1 != Static.NService.Option.Default_OthersEffectQuality)
					{
						Static.NService.Option.Default_OthersEffectQuality = 0;
					}
				}
				else if ("Framerate" == flyweight.key)
				{
					Static.NService.Option.Default_Framerate = System.Convert.ToInt32(flyweight.value);

					if (1 != Static.NService.Option.Default_Framerate)
					{
						Static.NService.Option.Default_Framerate = 0;
					}
				}
				else if ("DamageEffectFont" == flyweight.key)
				{
					// DamageEffectFont and the three view keys after it are stored without
					// clamping. They are written through the private option field, which is the
					// same object the Option property returns. The last three key strings come
					// from StringRef rather than literals.
					Static.NService.option.Default_DamageEffectFont = System.Convert.ToInt32(flyweight.value);
				}
				else if (StringRef.Option_MyEffectView == flyweight.key)
				{
					Static.NService.option.Default_MyEffectView = System.Convert.ToInt32(flyweight.value);
				}
				else if (StringRef.Option_MyServantView == flyweight.key)
				{
					Static.NService.option.Default_MyServantView = System.Convert.ToInt32(flyweight.value);
				}
				else if (StringRef.Option_MyDamageFontView == flyweight.key)
				{
					Static.NService.option.Default_MyDamageFontView = System.Convert.ToInt32(flyweight.value);
				}
			}
		}
	}
}
