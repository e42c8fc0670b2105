/*
 * Holds the list of field users received from the server. ReadFieldUserList rebuilds the list from
 * a count and a reader, building each FieldUserData directly from the reader. It sets LoadSuccess
 * once at least one entry has been read.
 */
using System;
using System.Collections.Generic;
using Swift.Infra;
using Swift.Infra.IO;
using Swift.Infra.Network.Packet;
using u2 = System.UInt16;
using i2 = System.Int16;
using i4 = System.Int32;
using u8 = System.UInt64;

namespace Logic.NFeature
{
    public class FieldUser
    {
        public class FieldUserData
        {
            public ulong charNo;
            public string charName;
            public int level;
            public short jopIndex;

            public FieldUserData()
            {
            }

            /// <summary>
            /// Reads charNo, then the name, then jopIndex as Int16, then level as Int32. In the
            /// stream jopIndex comes before level, although the fields are declared the other way
            /// round. Only the flag of the last read is asserted.
            /// </summary>
            public FieldUserData(AReader reader)
            {
                bool flag;

                u8 charNo;
                flag = reader.Read(out charNo);

                string l_name;
                flag = reader.Read(out l_name);

                i4 level;
                i2 jopIndex;
                flag = reader.Read(out jopIndex);
                flag = reader.Read(out level);
                Logic.NSystem.Static.Trace.Assert(flag, string.Empty);

                this.charNo = charNo;
                this.charName = l_name;
                this.level = level;
                this.jopIndex = jopIndex;
            }
        }

        private bool loadSuccess;

        private List<FieldUserData> usertree = new List<FieldUserData>();

        public FieldUser()
        {

        }

        public List<FieldUserData> Usertree
        {
            get
            {
                return usertree;
            }
        }

        public bool LoadSuccess
        {
            get
            {
                return loadSuccess;
            }
            set
            {
                loadSuccess = value;
            }
        }

        public void ReadFieldUserList(u2 count, Reader reader)
        {
            usertree.Clear();

            // With a count of zero the list ends up empty, but loadSuccess keeps its previous
            // value.
            if (count == 0)
            {
                return;
            }

            for (u2 i = 0, end = count; i < end; ++i)
            {
                FieldUserData data = new FieldUserData(reader);
                usertree.Add(data);
            }

            loadSuccess = true;
        }
    }
}
