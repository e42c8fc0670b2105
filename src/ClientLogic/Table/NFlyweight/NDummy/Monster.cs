/*
 * Describes a monster table entry in two forms: an editable Flyweight and a BinaryFlyweight read
 * from a binary stream. The Flyweight holds integers, flags, a text grade, two effect references
 * and a boss gauge sub-entry. Serialize writes a null flag and then the values in a fixed order,
 * storing each effect reference as a ushort index, and ends with the boss gauge's own null flag
 * and three strings. Deserialize reads them back in the same order. The binary form keeps only the
 * effect indexes and looks up the effect records lazily, on first access, in the effect table's
 * binary container.
 */
using System;
using Swift.Infra.NFlyweight;
using Swift.Infra.IO;
using ClientLogic.Table.NFlyweight.NEffect;

namespace ClientLogic.Table.NFlyweight.NDummy
	{
	public class Monster
		{
		public class Flyweight : SubFlyweight
			{
			public Integer			             HPStatusBarOffset;
			public IndexRef<Effect.Flyweight>    DefeatFx;
			public IndexRef<Effect.Flyweight>    DieFx;
			public Integer			             StaticLayer;
			public Bool				             UseNamePlate;
			public Bool				             UseHPStatusBar;
			public Bool				             UseBossGauge;
			/// <summary>
			/// Sub-entry holding three image texts.
			/// </summary>
			public BossGaugeSub		             BossGauge;
			public Text				             Grade;
			public Integer			             DropHeight;
			public Integer			             DeadZombieTimeLength;
			public Bool				             HideAggroMark;

			public Flyweight(string name, AFlyweight flyweight) : base(name, flyweight)
				{
				HPStatusBarOffset = new Integer("HPStatusBarOffset", this);
				DefeatFx = new IndexRef<global::ClientLogic.Table.NFlyweight.NEffect.Effect.Flyweight>("DefeatFx", this);
				// SetNullable is called on both effect references and on BossGauge, and on no
				// other member.
				DefeatFx.SetNullable();
				DieFx = new IndexRef<global::ClientLogic.Table.NFlyweight.NEffect.Effect.Flyweight>("DieFx", this);
				DieFx.SetNullable();
				StaticLayer = new Integer("StaticLayer", this);
				UseNamePlate = new Bool("UseNamePlate", this);
				UseHPStatusBar = new Bool("UseHPStatusBar", this);
				UseBossGauge = new Bool("UseBossGauge", this);
				BossGauge = new BossGaugeSub("BossGauge", this);
				BossGauge.SetNullable();
				Grade = new Text("Grade", this);
				DropHeight = new Integer("DropHeight", this);
				DeadZombieTimeLength = new Integer("DeadZombieTimeLength", this);
				HideAggroMark = new Bool("HideAggroMark", this);

				StaticLayer.SetDefault(int.MinValue);
				UseNamePlate.SetDefault(true);
				UseHPStatusBar.SetDefault(true);
				UseBossGauge.SetDefault(false);
				Grade.SetDefault("Normal");
				DropHeight.SetDefault(100);
				DeadZombieTimeLength.SetDefault(3000);
				HideAggroMark.SetDefault(false);
				}

			
		//---------------------------------------------
		//  Elements Child Flyweight Class Define
		//---------------------------------------------
				public class BossGaugeSub : SubFlyweight
					{
					public Text PortraitImage;
					public Text SliderBackgroundImage;
					public Text SliderForegroundImage;

					public BossGaugeSub(string name, AFlyweight flyweight) : base(name, flyweight)
						{
						PortraitImage = new Text("PortraitImage", this);
						SliderBackgroundImage = new Text("SliderBackgroundImage", this);
						SliderForegroundImage = new Text("SliderForegroundImage", this);
						}
				}
			}

		
	//---------------------------------------------
	//  Binary Object Define
	//---------------------------------------------
		public class BinaryFlyweight
			{
			public bool Null;
			public int HPStatusBarOffset;
			public int StaticLayer;
			public bool UseNamePlate;
			public bool UseHPStatusBar;
			public bool UseBossGauge;
			public string Grade;
			public int DropHeight;
			public int DeadZombieTimeLength;

			/// <summary>
			/// Index into the effect table, filled by Deserialize and resolved by DefeatFx.
			/// </summary>
			public ushort DefeatFxIndex;
			Effect.BinaryFlyweight fxDefeat;
			/// <summary>
			/// The found record is cached in fxDefeat after the first non-null result, so
			/// DefeatFxIndex must be set before the first read, and a later change to the index is
			/// not seen. A null result is not cached, and the search runs again on the next read.
			/// </summary>
			public Effect.BinaryFlyweight DefeatFx { get { if(fxDefeat == null) fxDefeat = Effect.Static.Instance.BinaryContainer.SearchIndex(DefeatFxIndex); return fxDefeat; } }
			/// <summary>
			/// Created up front so Deserialize can fill it in place.
			/// </summary>
			public BossGaugeSub BossGauge = new BossGaugeSub();
			public ushort DieFxIndex;
			Effect.BinaryFlyweight fxDie;
			public Effect.BinaryFlyweight DieFx { get { if(fxDie == null) fxDie = Effect.Static.Instance.BinaryContainer.SearchIndex(DieFxIndex); return fxDie; } }
			public bool HideAggroMark;

		//---------------------------------------------
		//  Read/Write Function
		//---------------------------------------------
			public static void Serialize(Flyweight flyweight, AWriter writer)
				{
				bool        Null                 = flyweight.Null;
				writer.Write(Null);

				if (Null == true)
					{
					return;
					}

				int         HPStatusBarOffset    = flyweight.HPStatusBarOffset.Value;
				int         StaticLayer          = flyweight.StaticLayer.Value;
				bool        UseNamePlate         = flyweight.UseNamePlate.Value;
				bool        UseHPStatusBar       = flyweight.UseHPStatusBar.Value;
				bool        UseBossGauge         = flyweight.UseBossGauge.Value;
				string      Grade                = flyweight.Grade.Value;
				int         DropHeight           = flyweight.DropHeight.Value;
				int         DeadZombieTimeLength = flyweight.DeadZombieTimeLength.Value;
				bool        HideAggroMark        = flyweight.HideAggroMark.Value;
				// The stream's layout follows the order of these writes, not the field order:
				// eight scalar values, then DefeatFx, DieFx, HideAggroMark and, last, the boss
				// gauge.
				writer.Write(HPStatusBarOffset);
				writer.Write(StaticLayer);
				writer.Write(UseNamePlate);
				writer.Write(UseHPStatusBar);
				writer.Write(UseBossGauge);
				writer.Write(Grade);
				writer.Write(DropHeight);
				writer.Write(DeadZombieTimeLength);

				// Only the effect's index is stored, as a ushort; the reader gets the record back
				// through DefeatFx.
				ushort      DefeatFxIndex = flyweight.DefeatFx.Value;
				writer.Write(DefeatFxIndex);

				ushort      DieFxIndex = flyweight.DieFx.Value;
				writer.Write(DieFxIndex);
				// HideAggroMark is written after the two indexes, so Deserialize reads it at that
				// same point rather than with the other flags.
				writer.Write(HideAggroMark);

				// The sub-entry writes its own null flag, so an absent boss gauge adds one boolean
				// to the stream.
				BossGaugeSub.Serialize(flyweight.BossGauge, writer);
				}

			public static void Deserialize(BinaryFlyweight flyweight, AReader reader)
				{
				bool        Null;
				reader.Read(out Null);

				flyweight.Null = Null;

				// A null entry leaves every other field at its initial value and reads nothing for
				// BossGauge.
				if (flyweight.Null == true)
					{
					return;
					}

				int         HPStatusBarOffset;
				int         StaticLayer;
				bool        UseNamePlate;
				bool        UseHPStatusBar;
				bool        UseBossGauge;
				string      Grade;
				int         DropHeight;
				int         DeadZombieTimeLength;
				reader.Read(out HPStatusBarOffset);
				reader.Read(out StaticLayer);
				reader.Read(out UseNamePlate);
				reader.Read(out UseHPStatusBar);
				reader.Read(out UseBossGauge);
				reader.Read(out Grade);
				reader.Read(out DropHeight);
				reader.Read(out DeadZombieTimeLength);
				flyweight.HPStatusBarOffset    = HPStatusBarOffset;
				flyweight.StaticLayer          = StaticLayer;
				flyweight.UseNamePlate         = UseNamePlate;
				flyweight.UseHPStatusBar       = UseHPStatusBar;
				flyweight.UseBossGauge         = UseBossGauge;
				flyweight.Grade                = Grade;
				flyweight.DropHeight           = DropHeight;
				flyweight.DeadZombieTimeLength = DeadZombieTimeLength;

				ushort      DefeatFxIndex;
				reader.Read(out DefeatFxIndex);
				flyweight.DefeatFxIndex = DefeatFxIndex;

				ushort      DieFxIndex;
				reader.Read(out DieFxIndex);
				flyweight.DieFxIndex = DieFxIndex;

				bool        HideAggroMark;
				reader.Read(out HideAggroMark);
				flyweight.HideAggroMark = HideAggroMark;

				// Read last because Serialize writes it last.
				BossGaugeSub.Deserialize(flyweight.BossGauge, reader);
				}
			
		/// <summary>
		/// Binary counterpart of Flyweight.BossGaugeSub, with the same layout: a null flag, then
		/// the values.
		/// </summary>
		public class BossGaugeSub
			{
			public bool Null;
			public string PortraitImage;
			public string SliderBackgroundImage;
			public string SliderForegroundImage;
			public static void Serialize(Flyweight.BossGaugeSub flyweight, AWriter writer)
				{
				bool Null = flyweight.Null;
				writer.Write(Null);

				// When the gauge is null only the flag is written, and the three image strings are
				// left out.
				if (Null == true)
					{
					return;
					}

				string PortraitImage = flyweight.PortraitImage.Value;
				string SliderBackgroundImage = flyweight.SliderBackgroundImage.Value;
				string SliderForegroundImage = flyweight.SliderForegroundImage.Value;
				writer.Write(PortraitImage);
				writer.Write(SliderBackgroundImage);
				writer.Write(SliderForegroundImage);
				}

			public static void Deserialize(BinaryFlyweight.BossGaugeSub flyweight, AReader reader)
				{
				bool Null;
				reader.Read(out Null);

				flyweight.Null = Null;

				if (flyweight.Null == true)
					{
					return;
					}

				string PortraitImage;
				string SliderBackgroundImage;
				string SliderForegroundImage;
				// The strings are read in the order they were written: portrait, slider
				// background, slider foreground.
				reader.Read(out PortraitImage);
				reader.Read(out SliderBackgroundImage);
				reader.Read(out SliderForegroundImage);
				flyweight.PortraitImage = PortraitImage;
				flyweight.SliderBackgroundImage = SliderBackgroundImage;
				flyweight.SliderForegroundImage = SliderForegroundImage;
				}
			}
			}
		}
	}
