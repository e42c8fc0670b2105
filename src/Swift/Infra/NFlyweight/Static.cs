/*
 * Holds process-wide state for the flyweight layer: four write-once debug slots, the global Export
 * flag, a name-keyed registry of containers, a shared FileTable.ReadCloser built by the static
 * constructor, and a shortcut to the sheets' error reporter.
 */
using System;
using System.Collections.Generic;

namespace Swift.Infra.NFlyweight
{
    public static class Static
    {
        /// <summary>
        /// Keeps the first string recorded for serialization and the first for deserialization.
        /// Later Set calls are ignored and nothing resets a slot, so each slot always shows its
        /// earliest value.
        /// </summary>
        public class DebugVariable
        {
            string serialize;
            string deserialize;

            public DebugVariable()
            {
                
            }

            public string GetSerialize()
            {
                // Returns "NULL" when nothing has been recorded, which tells it apart from "Null
                // Object", the marker stored for a null argument.
                if (serialize == null)
                {
                    return "NULL";
                }

                return serialize;

            }

            public void SetSerialize(object obj)
            {
                if (serialize != null)
                {
                    return;
                }

                // A null argument still fills the slot, so every later value, null or not, is
                // ignored.
                if (obj == null)
                {
                    serialize = "Null Object";
                    return;
                }

                serialize = obj.ToString();
            }

            public string GetDeserialize()
            {
                if (deserialize == null)
                {
                    return "NULL";
                }

                return deserialize;

            }

            public void SetDeserialize(object obj)
            {
                if (deserialize != null)
                {
                    return;
                }

                if (obj == null)
                {
                    deserialize = "Null Object";
                    return;
                }

                deserialize = obj.ToString();
            }
           
        }


        public static DebugVariable DebugVariable1 = new DebugVariable();
        public static DebugVariable DebugVariable2 = new DebugVariable();
        public static DebugVariable DebugVariable3 = new DebugVariable();
        public static DebugVariable DebugVariable4 = new DebugVariable();

        public static bool Export = false;

        static Dictionary<string, IContainer> containerTree = new Dictionary<string, IContainer>();
        public static FileTable.ReadCloser ReadCloser { get; private set; }

        static Static()
        {
            ReadCloser = new FileTable.ReadCloser();
        }

        /// <summary>
        /// The sheets' one error reporter, NSheet.Static.Error.
        /// </summary>
        public static NSheet.Error Error
        {
            get { return NSheet.Static.Error; }
        }

        /// <summary>
        /// Hands out the dictionary itself, so callers add and look up containers directly by name.
        /// </summary>
        public static Dictionary<string, IContainer> ContainerTree
        {
            get
            {
                return containerTree;
            }
        }
    }
}
