
/*
 * Holds one boolean column of a flyweight row. The constructor registers it in the owner's
 * ValueList, and Load parses the cell named prefix + name. BuildValue and BuildFullName then
 * render it for output and messages, and SetDefault is the only way to make the column optional.
 */
namespace Swift.Infra.NFlyweight
{
	public class Bool : IValue
	{
		bool value;
		string name;
		bool nullable;
		AFlyweight parent;
		bool Break;

		public Bool(string name, AFlyweight flyweight)
		{
			nullable = false;
			this.name = name;
			this.parent = flyweight;
			flyweight.ValueList.Add(this);
		}

		/// <summary>
		/// Load and BuildFullName both read name, so clearing it belongs after loading and error
		/// reporting are finished.
		/// </summary>
		public void ClearTemporaryRes()
		{
			name = null;
		}

		/// <summary>
		/// Lets a missing or empty cell succeed while keeping this value. It can be called only
		/// once, since the assertion rejects a second call.
		/// </summary>
		public void SetDefault(bool value)
		{
			Trace.Assert(nullable == false);
			nullable = true;
			this.value = value;
		}

		public bool Value
		{
			get { return value; }
		}

		public string Name
		{
			get { return name; }
		}

		public EResult Load(System.Collections.Generic.Dictionary<string, string> row, IContainer container, string prefix)
		{
			// Trips once DebugBreak has been called on this instance.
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
			// An empty cell on a required column is reported as CellIsNotExist, the same result as
			// a missing column.
			if (string.Empty == word)
			{
				if (this.nullable == true)
				{
					return EResult.Success;
				}
				Static.Error.SetLoadFailValueName(key, word);
				return EResult.CellIsNotExist;
			}

			try
			{
				// Convert.ToBoolean accepts only "true" or "false" in any letter case; text such
				// as "1" or "yes" throws and is reported as Overflow.
				this.value = System.Convert.ToBoolean(word);
			}
			catch (System.Exception)
			{
				Static.Error.SetLoadFailValueName(key, word);
				return EResult.Overflow;
			}

			return EResult.Success;
		}

		public void Link(IContainer pairContainer)
		{
		}

		public string BuildValue()
		{
			return System.Convert.ToString(this.value);
		}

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
