/*
 * Describes a hit's target selection in two forms. Select is a sheet sub-record with a rect shape,
 * an optional wave form, and register-backed Type and Relative references. BinarySelect is a
 * plain-field copy read from the binary table. Each BinarySelect part has a static Serialize that
 * writes from the sheet form and a Deserialize that reads into the binary form in the same order,
 * both led by a Null flag that ends the record early. Area is not stored; Result's load hook and
 * BinaryFlyweight.Link set it from the rect flags.
 */
using System;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;

namespace Logic.NTable.NFlyweight.NBattle.NResult
{
	public class Select : SubFlyweight
	{
		/// <summary>
		/// Result halves Width to get wave distances, and Front, Back and IsTriangle decide the
		/// area strategy.
		/// </summary>
		public class RectSub : SubFlyweight
		{
			public RectSub(string name, AFlyweight flyweight) : base(name, flyweight)
			{
				Width				= new Integer("Width", this);
				EmptyWidth			= new Integer("EmptyWidth", this);
				UpHeight			= new Integer("UpHeight", this);
				DownHeight			= new Integer("DownHeight", this);
				Front				= new Bool("Front", this);
				Back				= new Bool("Back", this);
				IsTriangle			= new Bool("IsTriangle", this);
				TrianglePositionUp	= new Integer("TrianglePositionUp", this);
				// Only these three fields get defaults; Width, the heights, Front and Back have
				// none set here.
				EmptyWidth.SetDefault(0);
				IsTriangle.SetDefault(false);
				TrianglePositionUp.SetDefault(0);
			}

			public Integer		Width;
			public Integer		EmptyWidth;
			public Integer		UpHeight;
			public Integer		DownHeight;
			public Bool			Front;
			public Bool			Back;
			public Bool			IsTriangle;
			public Integer		TrianglePositionUp;
		}
		/// <summary>
		/// Result splits TimeLength into 200-unit segments, and Return adds a second pass of the
		/// same segments.
		/// </summary>
		public class WaveFormSub : SubFlyweight
		{
			public WaveFormSub(string name, AFlyweight flyweight) : base(name, flyweight)
			{
				TimeLength				= new Integer("TimeLength", this);
				Effect					= new Integer("Effect", this);
				Return					= new Bool("Return", this);
				ReturnPauseTimeLength	= new Integer("ReturnPauseTimeLength", this);
				Return.SetDefault(false);
				ReturnPauseTimeLength.SetDefault(0);
			}

			public Integer	TimeLength;
			public Integer	Effect;
			public Bool		Return;
			public Integer	ReturnPauseTimeLength;
		}

		public Select(string name, AFlyweight flyweight) : base(name, flyweight)
		{
			MaxCount				= new Integer("MaxCount", this);
			Rect					= new RectSub("Rect", this);
			WaveForm				= new WaveFormSub("WaveForm", this);
			// Type and Relative resolve names against Result.Static's registers, so reading
			// Instance here creates the Result facade before the first Select.
			Type					= new StrategyRef("Type", this, Result.Static.Instance.SelectTypeRegister);
			Relative				= new StrategyRef("Relative", this, Result.Static.Instance.RelativeRegister);
			UseSelectMaxCount		= new Bool("UseSelectMaxCount", this);

			// When WaveForm is null, Result gives the hit one command instead of segments.
			WaveForm.SetNullable();
			UseSelectMaxCount.SetDefault(false);
		}

		public Integer				MaxCount;
		public RectSub				Rect;
		public WaveFormSub			WaveForm;
		public StrategyRef			Relative;
		public StrategyRef			Type;
		public Bool					UseSelectMaxCount;

		/// <summary>
		/// Set after load from the rect flags; never read from the sheet or the binary file.
		/// </summary>
		public IStrategy			Area { get; set; }
	}

	public class BinarySelect
	{
		public class RectSub
		{
			public bool Null;
			public int Width;
			public int EmptyWidth;
			public int UpHeight;
			public int DownHeight;
			public bool Front;
			public bool Back;
			public bool IsTriangle;
			public int TrianglePositionUp;

			/// <summary>
			/// A null rect writes only its flag, and Deserialize stops after reading that same
			/// flag.
			/// </summary>
			public static void Serialize(Select.RectSub flyweight, Swift.Infra.IO.AWriter writer)
			{
				bool Null = flyweight.Null;
				writer.Write(Null);
				if (Null) return;
				
				int Width				= flyweight.Width.Value;
				int EmptyWidth			= flyweight.EmptyWidth.Value;
				int UpHeight			= flyweight.UpHeight.Value;
				int DownHeight			= flyweight.DownHeight.Value;
				bool Front				= flyweight.Front.Value;
				bool Back				= flyweight.Back.Value;
				bool IsTriangle			= flyweight.IsTriangle.Value;
				int TrianglePositionUp	= flyweight.TrianglePositionUp.Value;

				writer.Write(Width);
				writer.Write(EmptyWidth);
				writer.Write(UpHeight);
				writer.Write(DownHeight);
				writer.Write(Front);
				writer.Write(Back);
				writer.Write(IsTriangle);
				writer.Write(TrianglePositionUp);
			}

			public static void Deserialize(BinarySelect.RectSub flyweight, Swift.Infra.IO.AReader reader)
			{
				// On a null record, every other field keeps its default value.
				bool Null;				reader.Read(out Null);		flyweight.Null	= Null;
				if (flyweight.Null)		return;

				int Width;				reader.Read(out Width);
				int EmptyWidth;			reader.Read(out EmptyWidth);
               
                int UpHeight;			reader.Read(out UpHeight);
				int DownHeight;			reader.Read(out DownHeight);
				bool Front;				reader.Read(out Front);
				bool Back;				reader.Read(out Back);
				bool IsTriangle;		reader.Read(out IsTriangle);
				int TrianglePositionUp;	reader.Read(out TrianglePositionUp);

				flyweight.Width					= Width;
				flyweight.EmptyWidth			= EmptyWidth;
				flyweight.UpHeight				= UpHeight;
				flyweight.DownHeight			= DownHeight;
				flyweight.Front					= Front;
				flyweight.Back					= Back;
				flyweight.IsTriangle			= IsTriangle;
				flyweight.TrianglePositionUp	= TrianglePositionUp;
			}
		}
		public class WaveFormSub
		{
			public bool Null;
			public int TimeLength;
			public int Effect;
			public bool Return;
			public int ReturnPauseTimeLength;

			public static void Serialize(Select.WaveFormSub flyweight, Swift.Infra.IO.AWriter writer)
			{
				bool Null = flyweight.Null;
				writer.Write(Null);
				if (Null) return;

				int TimeLength				= flyweight.TimeLength.Value;
				int Effect					= flyweight.Effect.Value;
				bool Return					= flyweight.Return.Value;
				int ReturnPauseTimeLength	= flyweight.ReturnPauseTimeLength.Value;

				writer.Write(TimeLength);
				writer.Write(Effect);
				writer.Write(Return);
				writer.Write(ReturnPauseTimeLength);
			}


			public static void Deserialize(BinarySelect.WaveFormSub flyweight, Swift.Infra.IO.AReader reader)
			{
				// Mirrors WaveFormSub.Serialize: the flag first, then the four values in write
				// order.
				bool Null;						reader.Read(out Null);					flyweight.Null					= Null;
				if (flyweight.Null)				return;

				int TimeLength;					reader.Read(out TimeLength);
				int Effect;						reader.Read(out Effect);
				bool Return;					reader.Read(out Return);
				int ReturnPauseTimeLength;		reader.Read(out ReturnPauseTimeLength);

				flyweight.TimeLength					= TimeLength;
				flyweight.Effect						= Effect;
				flyweight.Return						= Return;
				flyweight.ReturnPauseTimeLength			= ReturnPauseTimeLength;
			}
		}

		public RectSub						Rect			= new RectSub();
		public WaveFormSub					WaveForm		= new WaveFormSub();


		public bool							Null;
        public int							MaxCount;
        public IStrategy					Area { get; set; }
        public IStrategy					Type;
        public IStrategy					Relative;
        public bool							UseSelectMaxCount;

		/// <summary>
		/// Type and Relative are stored as their names and resolved back through the registers on
		/// read.
		/// </summary>
		public static void Serialize(Select flyweight, Swift.Infra.IO.AWriter writer)
		{
			bool Null			= flyweight.Null;
			writer.Write(Null);
			if (Null) return;
			
			int MaxCount			= flyweight.MaxCount.Value;
			string Type				= flyweight.Type.Text;
			string Relative			= flyweight.Relative.Text;
			bool UseSelectMaxCount	= flyweight.UseSelectMaxCount.Value;

			writer.Write(MaxCount);
			writer.Write(Type);
			writer.Write(Relative);
			writer.Write(UseSelectMaxCount);

			RectSub.Serialize(flyweight.Rect, writer);
            WaveFormSub.Serialize(flyweight.WaveForm, writer);
		}

        public static void Deserialize(BinarySelect flyweight, Swift.Infra.IO.AReader reader)
        {
			bool Null;							reader.Read(out Null);						flyweight.Null			= Null;
			// A null select returns before Rect and WaveForm are read, so Rect.Front and Back stay
			// false and WaveForm.Null stays false.
			if (Null)							return;

			int MaxCount;						reader.Read(out MaxCount);
			string Type;						reader.Read(out Type);
			string Relative;					reader.Read(out Relative);
			bool UseSelectMaxCount;				reader.Read(out UseSelectMaxCount);

			flyweight.MaxCount				= MaxCount;
			// Register lookups map the stored names back to strategy objects.
			flyweight.Type					= Result.Static.Instance.SelectTypeRegister.Search(Type);
			flyweight.Relative				= Result.Static.Instance.RelativeRegister.Search(Relative);
			flyweight.UseSelectMaxCount     = UseSelectMaxCount;

			RectSub.Deserialize(flyweight.Rect, reader);
			WaveFormSub.Deserialize(flyweight.WaveForm, reader);
        }
    }


}
