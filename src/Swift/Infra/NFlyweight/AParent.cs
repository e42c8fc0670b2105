/*
 * Turns a row's optional code key, optional index key and required sub-index into membership of a
 * shared parent group. Load reads the cells named prefix + Name, then SearchParent looks up the
 * parent by code and by index in container.Parent. When neither lookup finds one, it registers
 * this row's own flyweight as a new parent. The row is then filed in the parent's IndexChildTree
 * under its sub-index, and the flyweight field is repointed at the parent. Name, BuildValue and
 * BuildFullName return fixed bracketed text, and Link and ClearTemporaryRes do nothing.
 */
#define DEBUG


namespace Swift.Infra.NFlyweight
{
	public abstract class AParent : IValue
	{
		public class CodeValue
		{
			public CodeValue()
			{
			}
			public string Value { get; internal set; }
			public string Name { get; internal set; }
		}

		public class IndexValue
		{
			public IndexValue()
			{
			}
			public ushort Value { get; internal set; }
			public string Name { get; internal set; }
		}

		CodeValue code;
		IndexValue index;
		IndexValue subIndex;
		internal AFlyweight flyweight;
		bool Break;

		/// <summary>
		/// A null or empty codeName or indexName leaves that key null, so Load skips that column
		/// and SearchParent skips that lookup. The sub-index is always created and always read. The
		/// instance adds itself to the flyweight's ValueList.
		/// </summary>
		public AParent(string codeName, string indexName, string subName, AFlyweight flyweight)
		{
			if (!string.IsNullOrEmpty(codeName))
			{
				code = new CodeValue();
				code.Name = codeName;
			}

			if (!string.IsNullOrEmpty(indexName))
			{
				index = new IndexValue();
				index.Name = indexName;
			}

			subIndex = new IndexValue();

			this.flyweight = flyweight;
			subIndex.Name = subName;

			flyweight.ValueList.Add(this);
		}

		public CodeValue Code
		{
			get { return code; }
		}

		public IndexValue Index
		{
			get { return index; }
		}

		public IndexValue SubIndex
		{
			get { return subIndex; }
		}

		public void ClearTemporaryRes()
		{
		}

		/// <summary>
		/// Resolves the parent from the code and index lookups; a key that misses falls back to
		/// this row's own flyweight and is marked for insertion. Example: code "A" is found as
		/// group P but index 3 is missing, so P is compared with the own flyweight and the result
		/// is WrongParentCodeIndex. If both keys are missing, both sides are the own flyweight,
		/// which is inserted as a parent and registered under "A" and under 3.
		/// </summary>
		private EResult SearchParent(IContainer container, out AFlyweight parent)
		{
			AFlyweight search_by_code = null;
			bool need_new = false;

			if (code != null)
			{
				search_by_code = container.Search(code.Value);
				if (search_by_code == null)
				{
					need_new = true;
					search_by_code = flyweight;
				}
			}

			AFlyweight search_by_index = null;
			bool index_need_new = false;
			if (index != null)
			{
				search_by_index = container.Search(index.Value);
				if (search_by_index == null)
				{
					index_need_new = true;
					search_by_index = flyweight;
				}
			}

			// The comparison runs only when both keys are defined; with a single key there is
			// nothing to disagree with.
			if (search_by_code != null && search_by_index != null)
				if (search_by_code != search_by_index)
				{
					parent = null;
					return EResult.WrongParentCodeIndex;
				}

			parent = search_by_code;
			if (parent == null)
				parent = search_by_index;
			// Reached only when neither code nor index is defined for this column.
			if (parent == null)
				return EResult.NullParent;

			// Registration comes after the consistency check, so a row rejected above adds nothing
			// to the container.
			if (need_new || index_need_new)
				container.Insert(parent);
			if (need_new)
				container.Insert(code.Value, flyweight);
			if (index_need_new)
				container.Insert(index.Value, flyweight);

			return EResult.Success;
		}

		public EResult Load(System.Collections.Generic.Dictionary<string, string> row, IContainer container, string prefix)
		{
			// Trips once DebugBreak has been called on this instance.
			Trace.Assert(Break == false);

			if (code != null)
			{
				string key = prefix + code.Name;
				string word;
				bool exist = row.TryGetValue(key, out word);
				if (exist == false)
				{
					Static.Error.SetLoadFailValueName(key, word);
					return EResult.CellIsNotExist;
				}
				if (string.Empty == word)
				{
					// An empty key cell clears the flyweight field before CellIsNull is reported.
					flyweight = null;
					Static.Error.SetLoadFailValueName(key, word);
					return EResult.CellIsNull;
				}

				code.Value = word;
			}

			if (index != null)
			{
				string key = prefix + index.Name;
				string word;
				bool exist = row.TryGetValue(key, out word);
				if (exist == false)
				{
					Static.Error.SetLoadFailValueName(key, word);
					return EResult.CellIsNotExist;
				}
				if (string.Empty == word)
				{
					flyweight = null;
					Static.Error.SetLoadFailValueName(key, word);
					return EResult.CellIsNull;
				}

				// Non-numeric text and values outside 0..65535, such as "70000" or "-1", both land
				// in the catch and are reported as Overflow.
				try
				{
					index.Value = System.Convert.ToUInt16(word);
				}
				catch (System.Exception)
				{
					Static.Error.SetLoadFailValueName(key, word);
					return EResult.Overflow;
				}
			}

			{
				string key = prefix + subIndex.Name;
				string word;
				bool exist = row.TryGetValue(key, out word);
				if (exist == false)
				{
					Static.Error.SetLoadFailValueName(key, word);
					return EResult.CellIsNotExist;
				}
				if (string.Empty == word)
				{
					flyweight = null;
					Static.Error.SetLoadFailValueName(key, word);
					return EResult.CellIsNull;
				}

				try
				{
					subIndex.Value = System.Convert.ToUInt16(word);
				}
				catch (System.Exception)
				{
					Static.Error.SetLoadFailValueName(key, word);
					return EResult.Overflow;
				}
			}
			
			AFlyweight parent;
			// Parents are searched and registered in the container's Parent, not in the row
			// container passed in.
			EResult result = SearchParent(container.Parent, out parent);
			if (result != EResult.Success)
				return result;

			// Two rows under the same parent may not share a sub-index; the repeat is reported as
			// ExistCode with its key and value.
			if (parent.IndexChildTree.ContainsKey(subIndex.Value))
			{
				Static.Error.SetLoadFailValueName(prefix+subIndex.Name, subIndex.Value.ToString());
				return EResult.ExistCode;
			}

			parent.IndexChildTree.Add(subIndex.Value, flyweight);
			// After success the field refers to the parent group rather than to the row's own
			// object.
			flyweight = parent;
			return EResult.Success;
		}

		public void Link(IContainer pairContainer)
		{
		}

		public string Name
		{
			get { return "[Parent]"; }
		}

		public string BuildValue()
		{
			return "[ParentValue]";
		}

		public string BuildFullName(string name)
		{
			return "[ParentFullName]";
		}

		public void DebugBreak()
		{
			Break = true;
		}
	}
}
