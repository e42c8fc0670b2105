
/*
 * Holds one date-time column with optional inclusive bounds and an optional default. SetMin and
 * SetMax assert that the column is not yet optional, so they must run before SetDefault, which
 * then asserts that the default lies within the bounds. Load parses the cell named prefix + name
 * and checks it against the bounds.
 */
namespace Swift.Infra.NFlyweight
{
	public class DateTime : IValue
	{
		System.DateTime value;
		string name;
		bool nullable;
		System.DateTime min;
		System.DateTime max;
		AFlyweight parent;
		bool Break;

		public DateTime(string name, AFlyweight flyweight)
		{
			this.parent = flyweight;
			nullable = false;
			this.name = name;
			flyweight.ValueList.Add(this);
			this.min = System.DateTime.MinValue;
			this.max = System.DateTime.MaxValue;
		}

		public void ClearTemporaryRes()
		{
			name = null;
		}

		/// <summary>
		/// Asserts that the new minimum does not exceed the current maximum; the bounds can be set
		/// in either order as long as they stay consistent.
		/// </summary>
		public void SetMin(System.DateTime value)
		{
			Trace.Assert(nullable == false);
			Trace.Assert(max >= value);
			this.min = value;
		}

		public void SetMax(System.DateTime value)
		{
			Trace.Assert(nullable == false);
			Trace.Assert(min <= value);
			this.max = value;
		}

		/// <summary>
		/// Marks the column optional, so a missing or empty cell later keeps this value.
		/// </summary>
		public void SetDefault(System.DateTime value)
		{
			Trace.Assert(nullable == false);
			nullable = true;
			this.value = value;

			Trace.Assert(this.value >= min);
			Trace.Assert(this.value <= max);
		}

		public System.DateTime Value
		{
			get { return value; }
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
			// An empty cell on a required column gives CellIsNotExist, like a missing column.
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
				// Convert.ToDateTime parses using the current culture; text it cannot read is
				// reported as Overflow.
				this.value = System.Convert.ToDateTime(word);
			}
			catch (System.Exception)
			{
				Static.Error.SetLoadFailValueName(key, word);
				return EResult.Overflow;
			}

			// A date outside [min, max] gets IntegerOverflow, which keeps range failures apart
			// from parse failures; the rejected date stays in value.
			if (this.value < this.min || this.value > this.max)
			{
				Static.Error.SetLoadFailValueName(key, word);
				return EResult.IntegerOverflow;
			}

			return EResult.Success;
		}

		public void Link(IContainer pairContainer)
		{
		}

		public string BuildValue()
		{
			// Formatted with the current culture, so the output text can differ from the loaded
			// cell.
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
