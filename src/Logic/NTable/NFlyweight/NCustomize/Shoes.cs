/*
 * Defines the Shoes sheet table, whose rows each link to an item, and a singleton facade that
 * sorts the rows into per-race and per-gender lists the first time they are asked for. UpdateLink
 * walks the container once. It splits each row's slash-separated Race text, looks each part up in
 * the Race table, and files the row under the male list, the female list or both, depending on the
 * linked item's equip gender. Rows flagged Default also go into the flat male and female lists.
 * The list properties and the GetRace methods call UpdateLink before they return, and the build is
 * guarded by defaultFlyweight being null, so it repeats on each call while the container is empty.
 */
#pragma warning disable 0414 
using System.Collections.Generic;

using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;

using Logic.NTable.NFlyweight.NCharacter;

namespace Logic.NTable.NFlyweight.NCustomize
{
    public class Shoes
    {
        [Flyweight("Shoes")]
        public class Flyweight : AFlyweight
        {
            /// <summary>
            /// Resolves ItemCode against the Item binary container on first read and caches the
            /// result; a null result is not cached, so an unknown code is searched again on every
            /// access.
            /// </summary>
            public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight ItemRef { 
                get 
                {
                    if (item == null)
                    {
                        item = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(ItemCode.Value);
                    }
                    return item;
                }
             }
            private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight item;

            public Code Code;
            public Index Index;
            public Bool Default;
            public Text Race;
            /// <summary>
            /// The sheet column behind this field is named "ItemRef" (see the constructor), not
            /// "ItemCode".
            /// </summary>
            public CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight> ItemCode;
            public Text Language;
            
            public Flyweight()
            {
                Code = new Code("Code", this);
                Index = new Index("Index", this);
                Default = new Bool("Default", this);
                Race = new Text("Race", this);
                ItemCode = new CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight>("ItemRef", this);
                Language = new Text("Language", this);
               
                // An empty default lets rows without a Race value pass the IsNullOrEmpty test in
                // UpdateLink and skip per-race grouping entirely.
                Race.SetDefault(string.Empty);
            }
        }

        /// <summary>
        /// 확장 데이터
        /// </summary>
        private class Extend : IExtend
        {
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
            }

            public void OnAfterValidate()
            {
            }
            public void OnAfterLink()
            {
            }
        }

        /// <summary>
        /// Static 클래스
        /// </summary>
        public class Static : Facade<Flyweight>
        {
            /// <summary>
            /// Created during type initialization, so every access through Instance shares one set
            /// of lists and dictionaries.
            /// </summary>
            static Static instance = new Static();
            public static Static Instance { get { return instance; } }
            Flyweight defaultFlyweight;
            /// <summary>
            /// Reading this property builds all lists as a side effect; afterwards it returns the
            /// first row in container order, not a row flagged Default.
            /// </summary>
            public Flyweight DefaultFlyweight { get { UpdateLink(); return defaultFlyweight; } }
            List<Flyweight> maleList= new List<Flyweight>();
            /// <summary>
            /// Keyed by Race row; filled only inside UpdateLink, so reading this public field
            /// directly before any list accessor has run returns an empty dictionary.
            /// </summary>
            public Dictionary<Race.Flyweight,List<Flyweight>> RaceMailDefaultList = new Dictionary<Race.Flyweight, List<Flyweight>>();
            public List<Flyweight> MaleList { get { UpdateLink(); return maleList; } }

            /// <summary>
            /// Returns the male list for one race, falling back to the flat Default male list when
            /// the race is null or no shoe row names it; for example, a race whose code appears in
            /// no row's Race text yields MaleList.
            /// </summary>
            public List<Flyweight> GetRaceMailList(Race.Flyweight flyweight)
            {
                if (flyweight == null)
                {
                    return MaleList;
                }
                // The dictionary is filled lazily, so the build must run before the lookup or
                // every race would miss and fall back.
                UpdateLink();
                List<Flyweight> result = null;
                RaceMailDefaultList.TryGetValue(flyweight, out result);
                if (result != null)
                {
                    return result;
                }
                return MaleList;
            }

            List<Flyweight> femaleList = new List<Flyweight>();
            public Dictionary<Race.Flyweight, List<Flyweight>> RaceFeMailDefaultList = new Dictionary<Race.Flyweight, List<Flyweight>>();
            public List<Flyweight> FemaleList { get { UpdateLink(); return femaleList; } }

            /// <summary>
            /// Female counterpart of GetRaceMailList, with the same fallback to the flat Default
            /// list.
            /// </summary>
            public List<Flyweight> GetRaceFeMailList(Race.Flyweight flyweight)
            {
                if (flyweight == null)
                {
                    return FemaleList;
                }
                UpdateLink();
                List<Flyweight> result = null;
                RaceFeMailDefaultList.TryGetValue(flyweight, out result);
                if (result != null)
                {
                    return result;
                }
                return FemaleList;
            }

            public Static()
                : base(new Extend())
            {
                defaultFlyweight = null;
            }

            /// <summary>
            /// Builds every list in one pass; it writes through Instance rather than this, which
            /// works because only the singleton exists.
            /// </summary>
            void UpdateLink()
            {
                // A non-null default marks the build as done, since the final loop sets it last.
                if (defaultFlyweight != null)
                {
                    return;
                }
                foreach (AFlyweight flyweight in Instance.Container)
                {
                    Shoes.Flyweight table = (Shoes.Flyweight)flyweight;
                    if (!string.IsNullOrEmpty(table.Race.Value))
                    {
                        // For example "Human/Elf" gives two lookups; parts with no matching Race
                        // row are skipped silently, and a repeated part such as "Human/Human" adds
                        // the row twice to that race's list.
                        string[] values = table.Race.Value.Split('/');
                        for (int i = 0; i < values.Length; i++)
                        {
                            Race.Flyweight raceFlyweight = Race.Static.Instance.Container.SearchCode( values[i]);
                            if (raceFlyweight != null)
                            {
                                // A row whose item has no gender counts as unisex and is added to
                                // both the male and female lists for the race.
                                if (table.ItemRef.Equip.GenderRef != null)
                                {
                                    // Gender codes other than "Male" and "Female" put the row in
                                    // neither per-race list.
                                    if ("Male" == table.ItemRef.Equip.GenderRef.Code.Value)
                                    {
                                        List<Flyweight> mailList = null;
                                        Instance.RaceMailDefaultList.TryGetValue(raceFlyweight, out mailList);
                                        if (mailList == null)
                                        {
                                            mailList = new List<Flyweight>();
                                            Instance.RaceMailDefaultList.Add(raceFlyweight, mailList);
                                        }
                                        mailList.Add(table);
                                    }
                                    else if ("Female" == table.ItemRef.Equip.GenderRef.Code.Value)
                                    {
                                        List<Flyweight> mailList = null;
                                        Instance.RaceFeMailDefaultList.TryGetValue(raceFlyweight, out mailList);
                                        if (mailList == null)
                                        {
                                            mailList = new List<Flyweight>();
                                            Instance.RaceFeMailDefaultList.Add(raceFlyweight, mailList);
                                        }
                                        mailList.Add(table);
                                    }
                                }
                                else
                                {
                                    List<Flyweight> mailList = null;
                                    Instance.RaceMailDefaultList.TryGetValue(raceFlyweight, out mailList);
                                    if (mailList == null)
                                    {
                                        mailList = new List<Flyweight>();
                                        Instance.RaceMailDefaultList.Add(raceFlyweight, mailList);
                                    }
                                    mailList.Add(table);
                                    List<Flyweight> femailList = null;
                                    Instance.RaceFeMailDefaultList.TryGetValue(raceFlyweight, out femailList);
                                    if (femailList == null)
                                    {
                                        femailList = new List<Flyweight>();
                                        Instance.RaceFeMailDefaultList.Add(raceFlyweight, femailList);
                                    }
                                    femailList.Add(table);
                                }
                            }
                        }
                    }
                    // Default rows go into the flat lists independently of Race, using the same
                    // gender split; a gender-less default row lands in both.
                    if (table.Default.Value)
                    {
                        if (table.ItemRef.Equip.GenderRef != null)
                        {
                            if ("Male" == table.ItemRef.Equip.GenderRef.Code.Value)
                            {
                                Instance.maleList.Add(table);
                            }
                            // This compares against "Female", the same spelling the per-race
                            // branch above uses.
                            if ("Female" == table.ItemRef.Equip.GenderRef.Code.Value)
                            {
                                Instance.femaleList.Add(table);
                            }
                        }
                        else
                        {
                            Instance.maleList.Add(table);
                            Instance.femaleList.Add(table);
                        }
                    }
                }
                //기획팀 요구사항으로 기본값으로 쓰일 넘은 확실히 Default값을 설정해야하기에 filter로 사용하지 않고 첫값을 넣음
                foreach (AFlyweight flyweight in Instance.Container)
                {
                    Shoes.Flyweight table = (Shoes.Flyweight)flyweight;
                    // Taking the first row and breaking fixes the default to container order, and
                    // setting it here, after the lists are filled, is what stops UpdateLink from
                    // running again.
                    Instance.defaultFlyweight = table;
                    break;
                }
            }
        }
     }
}
