/*
 * Defines the Tag table, where each Tag flyweight gets a ushort handle from a static counter that
 * is bumped on every construction. The first tag gets 1 and the second gets 2. The Serializer
 * writes only these handles, in container order, with no count. Deserialize reads handles until
 * the reader reports no more and stores a BinaryFlyweight for each one in HandleIndexTree. The
 * Static constructor creates that dictionary and registers the Serializer.
 */
using UnityEngine;
using Swift.Infra.NFlyweight;
using Swift.Infra.IO;
using System.Collections.Generic;
using Infra = Swift.Infra;

namespace Logic.NTable.NFlyweight.NBattle
{
    public class Tag
    {
        [Flyweight("Tag")]
        public class Flyweight : AFlyweight
        {
            public ushort HandleIndex;

            /// <summary>
            /// Shared by all Tag flyweights. It is incremented before being assigned, so handles
            /// start at 1. Being a ushort, it wraps from 65535 to 0 on the next tag.
            /// </summary>
            private static ushort s_handleIndex = 0;
            public Code Code;

            public Flyweight()
            {
                s_handleIndex++;
                HandleIndex = s_handleIndex;

                Code = new Code("Code", this);
            }
        }

        private class Extend : IExtend
        {
            public Extend() { }

            public void OnAfterLoad(AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row) { }

            public void OnAfterLink() { }

            public void OnAfterValidate() { }
        }

        public class BinaryFlyweight
        {
            public ushort HandleIndex;

            public BinaryFlyweight() {}
        }

        public class Serializer : Swift.Infra.NSheet.ISerializer
        {
            public Serializer() { }
            /// <summary>
            /// No count or terminator is written. The end of the data marks the end of the handle
            /// list.
            /// </summary>
            public void Serialize(AWriter writer)
            {
                foreach (AFlyweight item in Static.Instance.Container)
                {
                    Tag.Flyweight flyweight = item as Tag.Flyweight;
                    ushort HandleIndex = flyweight.HandleIndex;
                    writer.Write(HandleIndex);
                }
            }

            public void Deserialize(AReader reader)
            {
                while (true)
                {
                    ushort HandleIndex;
                    // The loop ends the first time Read returns false. Every value before that is
                    // taken as a handle.
                    var exist = reader.Read(out HandleIndex);
                    if (!exist) break;
                    
                    BinaryFlyweight flyweight = new BinaryFlyweight();
                    flyweight.HandleIndex = HandleIndex;
                    // Dictionary.Add throws on a handle that is already present. Reading the same
                    // handles twice into this singleton's dictionary fails that way.
                    Static.Instance.HandleIndexTree.Add(HandleIndex, flyweight);
                }
            }

            public void Link()
            {
            }

            public void Validate() { }
        }

        public class Static : Infra.NFlyweight.Facade<Flyweight>
        {
            public Static() : base(new Extend())
            {
                // The dictionary is created before the serializer is registered, so Deserialize
                // always has a dictionary to add to.
                HandleIndexTree = new Dictionary<ushort, BinaryFlyweight>();
                SetSerializer(new Serializer()); 
            }

            private static Static instance = new Static();
            public static Static Instance { get { return instance; } }

            public Dictionary<ushort, BinaryFlyweight> HandleIndexTree
            { get; private set; }
        }
    }
}
