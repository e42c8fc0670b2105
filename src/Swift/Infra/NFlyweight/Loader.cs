/*
 * Drives one sheet type through its loading phases. The constructor registers the loader under its
 * type key, and Load turns each table row into a flyweight by letting every value read its cells.
 * Link then resolves the values of every stored flyweight, and Validate only fires the extension
 * hook. Link works over the flyweights that Load inserted into the container, so Load is expected
 * to run first. The optional IExtend is called after each loaded row and after the Link and
 * Validate phases, and setting a serializer marks the container for export.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.NSheet;
using System.Diagnostics;

namespace Swift.Infra.NFlyweight
{
    class Loader : ILoader
    {
        IContainer container;
        IExtend    extend;
        FileTable  fileTable = null;
        ISerializer serializer = null;

        public Loader(IContainer container, string type, IExtend extend)
        {
            this.container = container;
            this.extend    = extend;

            // A failed registration is traced and asserted instead of rethrown, so construction
            // still completes.
            try
            {
                NSheet.Static.FileList.LoaderTree.Add(type, this);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                Trace.Assert(false);
            }
        }

        public void Load(Table table)
        {
            foreach (var pair in table.DataSet)
            {
                {
                    // Rows whose non-empty DefineTag is not a key of DefineTree are skipped. Rows
                    // without the column, or with an empty tag, always load.
                    string Tag;
                    bool complete = pair.Value.TryGetValue("DefineTag", out Tag);

                    if (complete && !string.IsNullOrEmpty(Tag) && !NSheet.Static.DefineTree.ContainsKey(Tag))
                    {
                        continue;
                    }
                }
                
                try
                {
                    // A value that fails to load is reported, but the row is still inserted. Only
                    // an exception drops the row; it is reported with the row key, so the rest of
                    // the table keeps loading.
                    var flyweight = container.Create();

                    foreach (IValue value in flyweight.ValueList)
                    {
                        EResult result = value.Load(pair.Value, container, string.Empty);
                        if (EResult.Success != result)
                        {
                            NSheet.Static.Error.ValueLoadFail(result.ToString());
                        }
                    }

                    container.Insert(flyweight, true);

                    if (extend != null)
                    {
                        extend.OnAfterLoad(flyweight, pair.Value);
                    }
                }
                catch (Exception e)
                {
                    NSheet.Static.Error.ValidateFail("Load Exception " + pair.Key + "\r\n" + e.StackTrace);
                }
            }
        }

        public void Link()
        {
            // When the pair container was already linked from its other side, null is passed
            // instead, so the pair is linked only once. After a real pair link, both sides are
            // flagged LinkedPair.
            IContainer pairContainer = container.Pair;
            if (pairContainer != null && pairContainer.LinkedPair)
            {
                pairContainer = null;
            }

            foreach (AFlyweight flyweight in (IEnumerable<AFlyweight>)container)
            {
                foreach (IValue value in flyweight.ValueList)
                {
                    value.Link(pairContainer);
                }

                // Temporary load-time data is released per flyweight once all of its values have
                // linked.
                flyweight.ClearTemporaryRes();
            }

            if (pairContainer != null)
            {
                pairContainer.LinkedPair = true;
                container.LinkedPair = true;
            }

            if (extend != null)
            {
                extend.OnAfterLink();
            }
        }

        public void Validate()
        {
            if (extend != null)
            {
                extend.OnAfterValidate();
            }
        }

        public ISerializer Serializer 
        {
            set
            {
                serializer = value;
                // Assigning a serializer, even null, turns on export for the container.
                container.Export = true;
            }

            get 
            {
                return serializer;
            }
        }
     
        public FileTable OpenFileTable(FileTable.Type type, bool forceDeserialize)
        {
            // Each call replaces the previous table. GetFileTable returns the latest one, or null
            // before the first call.
            fileTable = new FileTable(type, forceDeserialize);
            return fileTable;
        }

        public FileTable GetFileTable()
        {
            return fileTable;
        }
    }
}
