/*
 * Defines the typed records loaded from sheet rows and the values they hold. Each value object
 * (Code, Index, CodeRef, Elements, SubFlyweight) adds itself to its owner's ValueList in its
 * constructor, so a record's value order is its construction order. Each value reads its cell from
 * the row under a key made of a prefix plus its name. Nested groups extend the prefix with "Name."
 * and list entries with "Name[i].". Container keeps the records of one type, looked up by code and
 * by number, and registers itself by name so CodeRef.Link can later find the referenced record.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Swift.Infra.NLanguage.NFlyweight
{
    /// <summary>
    /// Ties one flyweight type to a container and a loader, both keyed by the Sort string of its
    /// FlyweightAttribute. For a type without the attribute, the cast yields null and reading
    /// attribute.Sort throws.
    /// </summary>
    public abstract class Facade<TFlyweight> where TFlyweight: AFlyweight, new()
    {
        Loader loader;
        Container<TFlyweight> container;

        public Facade(IExtend extend = null)
        {
            FlyweightAttribute attribute = System.Attribute.GetCustomAttribute(typeof(TFlyweight), typeof(FlyweightAttribute)) as FlyweightAttribute;
            container = new Container<TFlyweight>(attribute.Sort);
            loader = new Loader(container, attribute.Sort, extend);
        }

        public void SetSerializer(Infra.NSheet.ISerializer serializer)
        {
            loader.Serializer = serializer;
        }

        public Container<TFlyweight> Container
        {
            get
            {
                return container;
            }
        }

        public Infra.NFlyweight.FileTable OpenFileTable(Infra.NFlyweight.FileTable.Type type)
        {
            return loader.OpenFileTable(type);
        }
    }

    /// <summary>
    /// Its Sort string names a flyweight type. It becomes the container's name and the loader key,
    /// and CodeRef uses it as the foreign type for finding that container.
    /// </summary>
    public class FlyweightAttribute : System.Attribute
    {
        string sort;
        public FlyweightAttribute(string sort)
        {
            this.sort = sort;
        }

        public string Sort
        {
            get
            {
                return sort;
            }
        }
    }

    public abstract class AFlyweight
    {
        public AFlyweight pair = null;
        List<IValue> valueList = new List<IValue>();
        /// <summary>
        /// Stays "Unknown" until Open sets it; Container.Create opens each new record with the
        /// container's name.
        /// </summary>
        protected string name = "Unknown";

        public AFlyweight()
        {
        }

        public void Open(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public List<IValue> ValueList
        {
            get { return valueList; }
        }

        /// <summary>
        /// Appends this record's name to name. For a record named "Item",
        /// BuildFlyweightFullName(string.Empty) gives "Item", which value objects extend with
        /// ".Field".
        /// </summary>
        public virtual string BuildFlyweightFullName(string name)
        {
            return name + this.name;
        }
    }

    /// <summary>
    /// A named group of values inside a record. It joins the owner's ValueList as one value, while
    /// its own ValueList holds the nested values.
    /// </summary>
    public abstract class SubFlyweight : AFlyweight, IValue
    {
        bool  nullable = false;
        bool  isNull = false;
        AFlyweight parent;

        public SubFlyweight(string name, AFlyweight flyweight)
        {
            this.name = name;
            flyweight.ValueList.Add(this);
            nullable = false;
            isNull = false;
            parent = flyweight;
        }

        /// <summary>
        /// May be called once; a second call fails the assertion.
        /// </summary>
        public void SetNullable()
        {
            Trace.Assert(!nullable);
            nullable = true;
        }

        /// <summary>
        /// Example: group "Stat" under an empty prefix loads its children from keys such as
        /// "Stat.Power". When the group is nullable and a child reports a missing cell, the group
        /// is marked null and loading stops there with success. Any other failure is passed up.
        /// </summary>
        public EResult Load(Dictionary<string, string> row, IContainer container, string prefix)
        {
            // DebugBreak arms this assertion, so the next Load fails it.
            Trace.Assert(!Break);

            prefix = prefix + name + ".";

            foreach (IValue value in ValueList)
            {
                EResult result = value.Load(row, container, prefix);

                if (EResult.Success != result)
                {
                    if (result == EResult.CellIsNotExist && nullable)
                    {
                        isNull = true;
                        return EResult.Success;
                    }

                    return result;
                }
            }

            return EResult.Success;
        }

        public void Link()
        {
            // A null group skips linking, since its values may not have loaded.
            if (isNull)
            {
                return;
            }

            foreach (IValue value in ValueList) 
            {
                value.Link();
            }
        }

        public bool Null
        {
            get { return isNull; }
        }

        /// <summary>
        /// A group has no single cell value, so a request for one fails the trace.
        /// </summary>
        public string BuildValue()
        {
            Trace.Fail("Wrong Visit");
            return string.Empty;
        }

        /// <summary>
        /// Chains through the parent; group "Stat" in record "Item" gives "Item.Stat".
        /// </summary>
        public override string BuildFlyweightFullName(string name)
        {
            string parentName = parent.BuildFlyweightFullName(name);
            return parentName + "." + this.name;
        }

        public string BuildFullName(string name)
        {
            string parentName = parent.BuildFlyweightFullName(name);
            return parentName + "." + this.name;
        }

        bool Break = false;
        public void DebugBreak()
        {
            Break = true;
        }

        string IValue.Name
        {
            get { return Name; }
        }
    }

    /// <summary>
    /// One entry of an Elements list; its values read keys carrying the list name and the entry
    /// number.
    /// </summary>
    public abstract class AElement : AFlyweight
    {
        IValue elements;

        public AElement()
        {
        }

        /// <summary>
        /// Must be set before BuildFlyweightFullName, which builds the name through this list;
        /// Elements.Load sets it before loading each entry.
        /// </summary>
        public IValue Elements
        {
            set
            {
                elements = value;
            }
        }

        public void Clear()
        {
        }

        /// <summary>
        /// Example: list "Reward" with an empty prefix and index 2 reads keys like "Reward[2].Id".
        /// A missing or empty first value returns FirstAttributeIsNull, which ends the list.
        /// Failures of later values are returned as they are.
        /// </summary>
        public EResult Load(Dictionary<string, string> row, IContainer container, string prefix, string name, int index)
        {
            prefix = prefix + name + "[" + index + "].";

            bool first = true;

            foreach (IValue value in ValueList)
            {
                EResult result = value.Load(row, container, prefix);

                if (EResult.Success != result)
                {
                    if (!first)
                    {
                        return result;
                    }

                    if (result == EResult.CellIsNotExist)
                    {
                        return EResult.FirstAttributeIsNull;
                    }

                    if (result == EResult.CellIsNull)
                    {
                        return EResult.FirstAttributeIsNull;
                    }

                    return result;
                }

                first = false;
            }

            return EResult.Success;
        }

        public void Link()
        {
            foreach (IValue value in ValueList)
            {
                value.Link();
            }
        }

        public override string BuildFlyweightFullName(string name)
        {
            string parentName = elements.BuildFullName(name);
            return parentName + "." + this.name;
        }
    }

    /// <summary>
    /// A variable-length list of entries inside a record; it joins the owner's ValueList as one
    /// value.
    /// </summary>
    public class Elements<TElement> : IEnumerable<TElement>, IValue where TElement : AElement, new()
    {
        AFlyweight parent;
        string name;
        List<TElement> list = new List<TElement>();

        public Elements(string name, AFlyweight flyweight)
        {
            parent = flyweight;
            this.name = name;
            flyweight.ValueList.Add(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public int Count
        {
            get
            {
                return list.Count;
            }
        }

        public EResult Load(Dictionary<string, string> row, IContainer container, string prefix)
        {
            Trace.Assert(!Break);

            // Reads entries 0, 1, 2 and on, until the first entry whose first value is missing or
            // empty. With cells for Reward[0] and Reward[1] only, two entries load. If entry 0 is
            // missing, the list is empty but the load still succeeds. Any other failure aborts the
            // list with that result.
            for (int i = 0; ; ++i)
            {
                TElement element = new TElement();

                element.Elements = this;
                EResult result = element.Load(row, container, prefix, name, i);

                if (EResult.Success == result)
                {
                    list.Add(element);
                }
                else if (EResult.FirstAttributeIsNull == result)
                {
                    element.Clear();
                    break;
                }
                else 
                {
                    return result;
                }
            }

            return EResult.Success;
        }

        public void Link()
        {
            foreach (TElement element in list)
            {
                element.Link();
            }
        }

        public IEnumerator<TElement> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        public string BuildValue()
        {
            Trace.Fail("Wrong Visit");
            return string.Empty;
        }

        /// <summary>
        /// List "Reward" in record "Item" gives "Item.Reward".
        /// </summary>
        public string BuildFullName(string name)
        {
            string parentName = parent.BuildFlyweightFullName(name);
            return parentName + "." + this.name;
        }

        bool Break = false;
        public void DebugBreak()
        {
            Break = true;
        }
    }

    /// <summary>
    /// Holds every inserted record of one type in insertion order, plus lookups by code and by
    /// index that Code and Index values fill during Load.
    /// </summary>
    public class Container<TFlyweight> : IEnumerable<AFlyweight>, IContainer where TFlyweight : AFlyweight, new()
    {
        string name;
        List<AFlyweight> list = new List<AFlyweight>();
        Dictionary<string, AFlyweight> codeTree = new Dictionary<string, AFlyweight>();
        Dictionary<int, AFlyweight> indexTree = new Dictionary<int, AFlyweight>();

        int codeCount = 0;
        int indexCount = 0;

        public Container(string name)
        {
            this.name = name;
            // Registers under its name so CodeRef.Link can find it; Facade passes the type's Sort
            // string as the name.
            Static.ContainerTree.Add(name, this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }

        /// <summary>
        /// Returns a new record opened with this container's name; it is not stored until it is
        /// inserted.
        /// </summary>
        public AFlyweight Create()
        {
            codeCount  = 0;
            indexCount = 0;

            TFlyweight flyweight = new TFlyweight();
            flyweight.Open(name);
            return flyweight;
        }

        /// <summary>
        /// Adds to the enumerated list only; the code and index lookups are filled separately.
        /// </summary>
        public void Insert(AFlyweight flyweight)
        {
            list.Add(flyweight);
        }

        /// <summary>
        /// Returns false for an index already taken, leaving the first record in place.
        /// </summary>
        public bool Insert(int index, AFlyweight flyweight)
        {
            if (indexTree.ContainsKey(index))
            {
                return false;
            }

            codeCount++;
            indexTree.Add(index, flyweight);

            return true;
        }

        /// <summary>
        /// Returns false for a code already taken, leaving the first record in place.
        /// </summary>
        public bool Insert(string code, AFlyweight flyweight)
        {
            if (codeTree.ContainsKey(code))
            {
                return false;
            }

            indexCount++;
            codeTree.Add(code, flyweight);

            return true;
        }

        public AFlyweight Search(string code)
        {
            AFlyweight flyweight;
            bool result = codeTree.TryGetValue(code, out flyweight);

            if (!result)
            {
                return null;
            }

            return flyweight;
        }

        public AFlyweight Search(int index)
        {
            AFlyweight flyweight;
            bool result = indexTree.TryGetValue(index, out flyweight);

            if (!result)
            {
                return null;
            }

            return flyweight;
        }

        /// <summary>
        /// Returns null when the code is unknown or when the record found is not a TFlyweight.
        /// </summary>
        public TFlyweight SearchCode(string code)
        {
            AFlyweight flyweight = Search(code);

            if (flyweight == null)
            {
                return null;
            }

            return flyweight as TFlyweight;
        }

        public TFlyweight SearchIndex(int index)
        {
            AFlyweight flyweight = Search(index);

            if (flyweight == null)
            {
                return null;
            }

            return flyweight as TFlyweight;
        }

        public int ListCount
        {
            get { return list.Count; }
        }

        public IEnumerator<AFlyweight> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        /// <summary>
        /// Empties the records and both lookups; the registration in ContainerTree stays.
        /// </summary>
        public void Clear()
        {
            list.Clear();
            codeTree.Clear();
            indexTree.Clear();
        }
    }

    /// <summary>
    /// A record's unique string key. Loading stores it and registers the record under it in the
    /// container's code lookup.
    /// </summary>
    public class Code : IValue
    {
        string value;
        string name;
        AFlyweight flyweight;

        public Code(string name, AFlyweight flyweight)
        {
            this.flyweight = flyweight;
            this.name = name;
            flyweight.ValueList.Add(this);
        }

        public EResult Load(Dictionary<string, string> row, IContainer container, string prefix)
        {
            Trace.Assert(!Break);
            string key = prefix + name;
            string result;

            // A missing cell reports CellIsNotExist, and a code already taken reports ExistCode.
            bool success = row.TryGetValue(key, out result);

            if (!success)
            {
                NSheet.Static.Error.SetLoadFailValueName(key, result);
                return EResult.CellIsNotExist;
            }

            value = result;
            bool insert = container.Insert(value, flyweight);

            if (!insert)
            {
                NSheet.Static.Error.SetLoadFailValueName(key, result);
                return EResult.ExistCode;
            }

            return EResult.Success;
        }

        public void Link()
        {
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public string Value
        {
            get { return value; }
        }

        public string BuildValue()
        {
            return value;
        }

        public string BuildFullName(string name)
        {
            string parentName = flyweight.BuildFlyweightFullName(name);
            return parentName + "." + this.name;
        }

        bool Break = false;
        public void DebugBreak()
        {
            Break = true;
        }
    }

    /// <summary>
    /// A record's unique numeric key, read as a UInt16 and registered in the container's index
    /// lookup.
    /// </summary>
    public class Index : IValue
    {
        UInt16 value;
        string name;
        AFlyweight flyweight;

        public Index(string name, AFlyweight flyweight)
        {
            this.flyweight = flyweight;
            this.name = name;
            flyweight.ValueList.Add(this);
        }

        public EResult Load(Dictionary<string, string> row, IContainer container, string prefix)
        {
            Trace.Assert(!Break);
            string key = prefix + name;
            string result;

            bool success = row.TryGetValue(key, out result);

            if (!success)
            {
                NSheet.Static.Error.SetLoadFailValueName(key, result);
                return EResult.CellIsNotExist;
            }

            // An empty cell returns CellIsNull, which ends an Elements list when this is an
            // entry's first value.
            if (string.Empty == result)
            {
                flyweight = null;
                NSheet.Static.Error.SetLoadFailValueName(key, result);
                return EResult.CellIsNull;
            }

            // Any text Convert.ToUInt16 rejects is reported as Overflow. "70000" and "-1"
            // overflow, and "abc" is a format error that also ends up as Overflow.
            try
            {
                value = Convert.ToUInt16(result);
            }
            catch(Exception)
            {
                NSheet.Static.Error.SetLoadFailValueName(key, result);
                return EResult.Overflow;
            }

            bool insert = container.Insert(value, flyweight);

            if (!insert)
            {
                NSheet.Static.Error.SetLoadFailValueName(key, result);
                return EResult.ExistCode;
            }

            return EResult.Success;
        }

        public void Link()
        {
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public UInt16 Value
        {
            get { return value; }
        }

        public string BuildValue()
        {
            return Convert.ToString(value);
        }

        public string BuildFullName(string name)
        {
            string parentName = flyweight.BuildFlyweightFullName(name);
            return parentName + "." + this.name;
        }

        bool Break = false;
        public void DebugBreak()
        {
            Break = true;
        }
    }
         
    /// <summary>
    /// A reference by code to a TFlyweight record in another container. Load only keeps the code
    /// text, and Link resolves it by looking the code up in that container.
    /// </summary>
    public class CodeRef<TFlyweight> : IValue where TFlyweight : AFlyweight
    {
        bool nullable = false;
        string value;
        string name;
        string foreignType;
        AFlyweight owner;
        TFlyweight flyweight;

        public CodeRef(string name, AFlyweight flyweight)
        {
            FlyweightAttribute attribute = System.Attribute.GetCustomAttribute(typeof(TFlyweight), typeof(FlyweightAttribute)) as FlyweightAttribute;

            this.name = name;
            owner = flyweight;
            // The target type's Sort string is the name its container is registered under, which
            // Link looks up.
            this.foreignType = attribute.Sort;

            nullable = false;

            flyweight.ValueList.Add(this);
        }

        public void SetNullable()
        {
            Trace.Assert(!nullable);
            nullable = true;
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public TFlyweight Flyweight
        {
            get
            {
                return flyweight;
            }
            set
            {
                flyweight = value;
            }
        }

        /// <summary>
        /// A nullable reference accepts a missing or empty cell as an empty code. Otherwise those
        /// cases report CellIsNotExist and CellIsNull.
        /// </summary>
        public EResult Load(Dictionary<string, string> row, IContainer container, string prefix)
        {
            Trace.Assert(!Break);
            string key = prefix + name;
            string result;

            bool success = row.TryGetValue(key, out result);

            if (!success)
            {
                if (nullable)
                {
                    value = string.Empty;
                    return EResult.Success;
                }
                NSheet.Static.Error.SetLoadFailValueName(key, result);
                return EResult.CellIsNotExist;
            }

            if (string.Empty == result)
            {
                if (nullable)
                {
                    value = string.Empty;
                    return EResult.Success;
                }

                flyweight = null;
                NSheet.Static.Error.SetLoadFailValueName(key, result);
                return EResult.CellIsNull;
            }

            value = result;

            return EResult.Success;
        }

        /// <summary>
        /// Needs the target container already filled, since the code is searched there. A missing
        /// container, or an unknown code on a non-nullable reference, is reported as a link failure
        /// under the value's full name. A nullable reference with an unmatched code is left with a
        /// null Flyweight.
        /// </summary>
        public void Link()
        {
            IContainer container;
            bool result = Static.ContainerTree.TryGetValue(foreignType, out container);

            if (!result)
            {
                string fullName = BuildFullName(string.Empty);

                NSheet.Static.Error.LinkFail(fullName, foreignType, value);
                return;
            }

           flyweight = container.Search(value) as TFlyweight;

           if (flyweight == null && !nullable)
           {
               string fullName = BuildFullName(string.Empty);
               NSheet.Static.Error.LinkFail(fullName, foreignType, value);
           }
        }

        public string BuildValue()
        {
            return value;
        }

        public string BuildFullName(string name)
        {
            string parentName = owner.BuildFlyweightFullName(name);
            return parentName + "." + this.name;
        }

        bool Break = false;
        public void DebugBreak()
        {
            Break = true;
        }
    }
}
