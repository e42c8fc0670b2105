/*
 * Describes one debris table entry in two forms. The editable Flyweight builds Actor, Height,
 * Width and CreateTime as framework elements, each registered under its name with this object as
 * owner. BinaryFlyweight holds the same values as plain ints. Serialize writes a Flyweight to a
 * binary stream and Deserialize reads that stream into a BinaryFlyweight, so the two must visit
 * the fields in the same order.
 */
namespace Logic.NTable.NFlyweight.NDummy {

    using Swift.Infra.NFlyweight;
    using Swift.Infra.IO;
    using Subs = NSubFlyweight;

    /// <summary>
    /// 설명 MagicDebris
    /// </summary>
    public class MagicDebris {

        public class Flyweight : SubFlyweight {

            /// <summary>
            /// 설명 Actor
            /// </summary>
            public Subs.Actor.Flyweight Actor;

            /// <summary>
            /// 설명 Height
            /// </summary>
            public Integer Height;

            /// <summary>
            /// 설명 Width
            /// </summary>
            public Integer Width;

            /// <summary>
            /// 설명 CreateTime[초]
            /// </summary>
            public Integer CreateTime;

            /// <summary>
            /// Every field is built with a name string and this object as owner; Actor is a nested
            /// Flyweight created the same way.
            /// </summary>
            public Flyweight(string name, AFlyweight flyweight)
                    : base(name, flyweight) {
                this.Actor = new Subs.Actor.Flyweight("Actor", this);
                this.Height = new Integer("Height", this);
                this.Width = new Integer("Width", this);
                this.CreateTime = new Integer("CreateTime", this);
            }

        }

        public class BinaryFlyweight {

            /// <summary>
            /// Set by Deserialize from the leading flag; when it is true no further fields are read
            /// and the rest keep their initial values.
            /// </summary>
            public bool Null;

            /// <summary>
            /// 설명 Actor
            /// </summary>
            public Subs.Actor.BinaryFlyweight Actor = new Subs.Actor.BinaryFlyweight();

            /// <summary>
            /// 설명 Height
            /// </summary>
            public int Height;

            /// <summary>
            /// 설명 Width
            /// </summary>
            public int Width;

            /// <summary>
            /// 설명 CreateTime[초]
            /// </summary>
            public int CreateTime;

            /// <summary>
            /// Wire layout is one bool null flag, then the Actor block, then Height, Width and
            /// CreateTime as ints. A null entry is written as the flag alone, a single true.
            /// </summary>
            public static void Serialize(Flyweight flyweight, AWriter writer) {
                bool isNull = flyweight.Null;
                writer.Write(isNull);
                if (isNull) {
                    return;
                }
                Subs.Actor.BinaryFlyweight.Serialize(flyweight.Actor, writer);
                {
                    // Height
                    int value = flyweight.Height.Value;
                    writer.Write(value);
                }
                {
                    // Width
                    int value = flyweight.Width.Value;
                    writer.Write(value);
                }
                {
                    // CreateTime
                    int value = flyweight.CreateTime.Value;
                    writer.Write(value);
                }
            }

            /// <summary>
            /// Reads in exactly the order Serialize wrote; reading Width before Height would swap
            /// the two values.
            /// </summary>
            public static void Deserialize(BinaryFlyweight flyweight, AReader reader) {
                bool isNull;
                reader.Read(out isNull);
                flyweight.Null = isNull;
                if (flyweight.Null) {
                    return;
                }
                Subs.Actor.BinaryFlyweight.Deserialize(flyweight.Actor, reader);
                int Height;
                reader.Read(out Height);
                int Width;
                reader.Read(out Width);
                int CreateTime;
                reader.Read(out CreateTime);
                flyweight.Height = Height;
                flyweight.Width = Width;
                flyweight.CreateTime = CreateTime;
            }

        }

    }

}
