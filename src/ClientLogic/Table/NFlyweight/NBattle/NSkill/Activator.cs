using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using System.Collections.Generic;

namespace ClientLogic.Table.NFlyweight.NBattle.NSkill
{
    /// <summary>
    /// Client part of the activators: the animation a skill state plays. Each row gets a ushort
    /// handle that skills carry in their binary form in place of the code.
    /// </summary>
    public class Activator
    {
        [Flyweight("Client.Activator")]
        public class Flyweight : AFlyweight
        {
            public ushort handleIndex;

            private static ushort s_handleIndex = 0;
            public Code Code;
            public Text AnimationName;

            public Flyweight()
            {
                // Handles count up from 1 in construction order, so 0 stands for no activator.
                s_handleIndex++;
                handleIndex = s_handleIndex;

                Code = new Code("Code", this);
                AnimationName = new Text("AnimationName", this);
            }
        }

        class Extend : IExtend
        {
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }
        }

        public class BinaryFlyweight
        {
            public ushort handleIndex;
            public string Code;
            public string AnimationName;
        }

        public class Serializer : ISerializer
        {
            public void Serialize(AWriter writer)
            {
                foreach (AFlyweight aflyweight in Static.Instance.Container)
                {
                    Flyweight flyweight = aflyweight as Flyweight;
                    writer.Write(flyweight.handleIndex);
                    writer.Write(flyweight.Code.Value);
                    writer.Write(flyweight.AnimationName.Value);
                }
            }

            public void Deserialize(AReader reader)
            {
                while (true)
                {
                    BinaryFlyweight flyweight = new BinaryFlyweight();
                    if (false == reader.Read(out flyweight.handleIndex))
                    {
                        break;
                    }
                    reader.Read(out flyweight.Code);
                    reader.Read(out flyweight.AnimationName);
                    Static.Instance.HandleIndexContainer.Add(flyweight.handleIndex, flyweight);
                }
            }

            public void Link()
            {
            }

            public void Validate()
            {
            }
        }

        public class Static : Facade<Flyweight>
        {
            static Static instance = new Static();
            public static Static Instance { get { return instance; } }

            /// <summary>
            /// The binary activators by handle.
            /// </summary>
            public Dictionary<ushort, BinaryFlyweight> HandleIndexContainer { get; private set; }

            public Static() : base(new Extend())
            {
                HandleIndexContainer = new Dictionary<ushort, BinaryFlyweight>();
                SetSerializer(new Serializer());
            }
        }
    }
}
