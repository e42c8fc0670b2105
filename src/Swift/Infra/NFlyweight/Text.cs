
/*
 * Holds one string column. Load copies the cell named prefix + name into Value, and BuildValue
 * returns it unchanged. SetDefault lets a missing or empty cell succeed with the default, and the
 * public setter lets other code replace the text after loading.
 */
namespace Swift.Infra.NFlyweight
{
	public class Text : IValue
	{
		string value;
		string name;
		bool nullable;
		AFlyweight parent;
		bool Break;

		public Text(string name, AFlyweight flyweight)
		{
			nullable = false;
			this.name = name;
			this.parent = flyweight;
			flyweight.ValueList.Add(this);
		}

		/// <summary>
		/// BuildFullName reads name, so clearing it belongs after error reporting is finished.
		/// </summary>
		public void ClearTemporaryRes()
		{
			name = null;
		}

		/// <summary>
		/// Marks the column optional even when the given default is null; it can be called only
		/// once.
		/// </summary>
		public void SetDefault(string value)
		{
			Trace.Assert(nullable == false);
			nullable = true;
			this.value = value;
		}

		public string Value
		{
			get { return value; }
			set { this.value = value; }
		}

		public string Name
		{
			get { return name; }
		}

		public EResult Load(System.Collections.Generic.Dictionary<string, string> row, IContainer container, string prefix)
		{
			Trace.Assert(Break == false);

			string key = prefix + this.name;
			string word;
			bool exist = row.TryGetValue(key, out word);
			if (exist == false)
			{
				if (this.nullable == true)
				{
					return EResult.Success;
				}
				Static.Error.SetLoadFailValueName(key, word);
				return EResult.CellIsNotExist;
			}
			// For a required column, an empty cell gives CellIsNull while a missing column gives
			// CellIsNotExist, unlike the numeric columns here.
			if (string.Empty == word)
			{
				if (this.nullable == true)
				{
					return EResult.Success;
				}
				{
					Static.Error.SetLoadFailValueName(key, word);
					return EResult.CellIsNull;
				}
			}
			this.value = word;
			return EResult.Success;
		}

		public void Link(IContainer pairContainer)
		{
		}

		public string BuildValue()
		{
			return this.value;
		}

		/// <summary>
		/// Joins the owner's full name and the column name with a dot.
		/// </summary>
		public string BuildFullName(string name)
		{
			var parent = this.parent.BuildFlyweightFullName(name);
			return parent + "." + this.name;
		}

		public void DebugBreak()
		{
			Break = true;
		}
	}
}
