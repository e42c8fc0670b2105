/*
 * Defines the customization Body table and a binary body record used to choose default bodies per
 * race. Body.BinaryFlyweight.Serialize and Deserialize move only the Default flag, the Language
 * text and the Race text, in that order. Records are held in Static.BinaryContainer. On the first
 * use of DefaultFlyweight or GetRaceList, UpdateLink scans them to build DefaultList, the per-race
 * lists in RaceDefaultList and the default record. Once a default record is found, later calls
 * skip the scan.
 */
namespace Logic.NTable.NFlyweight.NCustomize
{
    public class Body
    {
        #region Flyweight

        [Swift.Infra.NFlyweight.Flyweight("Body")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            #region Instance
            public Swift.Infra.NFlyweight.Code Code;
            public Swift.Infra.NFlyweight.Index Index;
            public Swift.Infra.NFlyweight.Bool Default;
            public Swift.Infra.NFlyweight.Text Language;
            public Swift.Infra.NFlyweight.Text Race;
            #endregion
            #region Nested
            #endregion
            #region Constructor
            public Flyweight()
            {
                Code = new Swift.Infra.NFlyweight.Code("Code", this);
                Index = new Swift.Infra.NFlyweight.Index("Index", this);
                Default = new Swift.Infra.NFlyweight.Bool("Default", this);
                Language = new Swift.Infra.NFlyweight.Text("Language", this);
                Race = new Swift.Infra.NFlyweight.Text("Race", this);

                Race.SetDefault(string.Empty);
            }
            #endregion
        }
        #endregion
        #region Extend

        private class Extend : Swift.Infra.NFlyweight.IExtend
        {
            public Extend()
            {
            }

            public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
            {
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }
        }
        #endregion
        #region BinaryFlyweight

        /// <summary>
        /// pair holds an associated object and is untyped here. Code and Index are fields of this
        /// record, but they are not among the serialized values.
        /// </summary>
        public class BinaryFlyweight
        {
            public object pair;

            public string Code;
            public ushort Index;
            public bool Default;
            public string Language;
            public string Race;

            /// <summary>
            /// Writes a bool and then two strings: Default, Language, Race.
            /// </summary>
            public static void Serialize(Flyweight flyweight, Swift.Infra.IO.AWriter writer)
            {
                bool def = flyweight.Default.Value;
                string language = flyweight.Language.Value;
                string race = flyweight.Race.Value;
                writer.Write(def);
                writer.Write(language);
                writer.Write(race);
            }

            /// <summary>
            /// Must read in exactly the order Serialize writes: the bool first, then the Language
            /// string, then the Race string.
            /// </summary>
            public static void Deserialize(BinaryFlyweight flyweight, Swift.Infra.IO.AReader reader)
            {
                reader.Read(out bool def);
                reader.Read(out string language);
                reader.Read(out string race);
                flyweight.Default = def;
                flyweight.Language = language;
                flyweight.Race = race;
            }
        }
        #endregion
        #region Serializer

        public class Serializer : Swift.Infra.NSheet.ISerializer
        {
            public Serializer()
            {
            }

            public void Serialize(Swift.Infra.IO.AWriter writer)
            {
            }

            public void Deserialize(Swift.Infra.IO.AReader reader)
            {
            }

            public void Link()
            {
            }

            public void Validate()
            {
            }
        }
        #endregion
        #region Static

        public class Static : Swift.Infra.NFlyweight.Facade<Body.Flyweight>
        {


            /// <summary>
            /// Records whose Default flag is set, in container order. Also the fallback result of
            /// GetRaceList.
            /// </summary>
            public System.Collections.Generic.List<Body.BinaryFlyweight> DefaultList { get; private set; }
            /// <summary>
            /// Maps each race row to the records whose Race text names that race's code. A single
            /// record can appear under several races.
            /// </summary>
            public System.Collections.Generic.Dictionary<Logic.NTable.NFlyweight.NCharacter.Race.Flyweight, System.Collections.Generic.List<Body.BinaryFlyweight>> RaceDefaultList = new System.Collections.Generic.Dictionary<NTable.NFlyweight.NCharacter.Race.Flyweight, System.Collections.Generic.List<Body.BinaryFlyweight>>();
            public Swift.Infra.NFlyweight.BinaryContainer<Body.BinaryFlyweight> BinaryContainer { get; private set; }

            /// <summary>
            /// Also serves as UpdateLink's built marker: the scan runs only while this is null.
            /// </summary>
            BinaryFlyweight defaultFlyweight;
            public BinaryFlyweight DefaultFlyweight
            {
                get
                {
                    this.UpdateLink();
                    return defaultFlyweight;
                }
            }

            static Static instance = new Static();
            public static Static Instance { get { return instance; } }

            public Static()
                : base(new Extend())
            {
                DefaultList = new System.Collections.Generic.List<BinaryFlyweight>();
                BinaryContainer = new Swift.Infra.NFlyweight.BinaryContainer<BinaryFlyweight>();
                SetSerializer(new Serializer());
            }

            /// <summary>
            /// A null race, and a race with no listed records, both fall back to DefaultList.
            /// DefaultList is created in the constructor, so the result is never null.
            /// </summary>
            public System.Collections.Generic.List<BinaryFlyweight> GetRaceList(Logic.NTable.NFlyweight.NCharacter.Race.Flyweight flyweight)
            {
                this.UpdateLink();
                if (flyweight == null)
                    return DefaultList;

                System.Collections.Generic.List<BinaryFlyweight> ret = null;
                RaceDefaultList.TryGetValue(flyweight, out ret);
                if (ret != null)
                    return ret;
                return DefaultList;
            }

            /// <summary>
            /// Runs only while defaultFlyweight is null. A record with non-empty Race text is split
            /// on '/'. Each code that matches a race row adds the record to that race's list, and
            /// unknown codes are skipped. Example: Race "A/B" lists the record under both A and B.
            /// Both raced records and Default records become defaultFlyweight, so it ends as the
            /// last such record in container order. If no record qualifies, the scan repeats on
            /// every call but adds nothing.
            /// </summary>
            void UpdateLink()
            {
                if (defaultFlyweight != null)
                    return;

                foreach (Body.BinaryFlyweight flyweight in Instance.BinaryContainer)
                {
                    if (string.IsNullOrEmpty(flyweight.Race) == false)
                    {
                        var list = flyweight.Race.Split('/');
                        for (int i = 0, length = list.Length; i < length; i++)
                        {
                            var race = Logic.NTable.NFlyweight.NCharacter.Race.Static.Instance.Container.SearchCode(list[i]);
                            if(race != null)
                            {
                                System.Collections.Generic.List<BinaryFlyweight> binary_flyweight_list = null;
                                Instance.RaceDefaultList.TryGetValue(race,out binary_flyweight_list);
                                if(binary_flyweight_list == null)
                                {
                                    binary_flyweight_list = new System.Collections.Generic.List<Body.BinaryFlyweight>();
                                    Instance.RaceDefaultList.Add(race, binary_flyweight_list);
                                }
                                binary_flyweight_list.Add(flyweight);
                            }
                        }
                        // A record with Race text becomes the default even when its Default flag
                        // is false.
                        Instance.defaultFlyweight = flyweight;
                    }

                    // Default records also go into DefaultList. A Default record that has Race
                    // text is listed both there and under each matched race.
                    if (flyweight.Default)
                    {
                        Instance.defaultFlyweight = flyweight;
                        Instance.DefaultList.Add(flyweight);
                    }
                }
            }
        }
        #endregion
    }
}
