/*
 * Holds a Height and Width pair. BinaryFlyweight.Serialize writes a null flag, then height and
 * width only when the flag is false. Deserialize reads them back in that same order.
 */
namespace Logic.NTable.NFlyweight.NDummy
{
	using Swift.Infra.IO;
	using Swift.Infra.NFlyweight;
	public class Stuff
	{
		public class Flyweight : SubFlyweight
		{
			public Integer Height;
			public Integer Width;
			public Flyweight(string name, AFlyweight flyweight)
				: base(name, flyweight)
			{
				this.Height = new Integer("Height", this);
				this.Width = new Integer("Width", this);
			}
		}
		public class BinaryFlyweight
		{
			public bool Null;
			public int Height;
			public int Width;
			public static void Serialize(Stuff.Flyweight flyweight, AWriter writer)
			{
				bool @null = flyweight.Null;
				writer.Write(@null);
				if (@null)
				{
					return;
				}
				int height = flyweight.Height.Value;
				int width = flyweight.Width.Value;
				writer.Write(height);
				writer.Write(width);
			}
			/// <summary>
			/// When the null flag is true, Height and Width are left untouched, which is 0 on a new
			/// object.
			/// </summary>
			public static void Deserialize(Stuff.BinaryFlyweight flyweight, AReader reader)
			{
				bool @null;
				reader.Read(out @null);
				flyweight.Null = @null;
				if (flyweight.Null)
				{
					return;
				}
				int height;
				reader.Read(out height);
				int width;
				reader.Read(out width);
				// Both values are read before either is assigned, matching the write order of
				// height, then width.
				flyweight.Height = height;
				flyweight.Width = width;
			}
		}
	}
}
