
/*
 * Holds one int column with optional inclusive bounds and an optional default. SetMin and SetMax
 * assert that the column is not yet optional, so they must run before SetDefault, which asserts
 * that its value lies within the bounds. Load parses the cell named prefix + name, then
 * range-checks it, keeping parse failures (Overflow) apart from range failures (IntegerOverflow).
 */
namespace Swift.Infra.NFlyweight
{
	public class Integer : IValue
	{
		int value;
		string name;
		bool nullable;
		int min;
		int max;
		AFlyweight parent;
		bool Break;

		public Integer(string name, AFlyweight flyweight)
		{
			this.parent = flyweight;
			nullable = false;
			this.name = name;
			flyweight.ValueList.Add(this);

			this.min = int.MinValue;
			this.max = int.MaxValue;
		}

		public void ClearTemporaryRes()
		{
			name = null;
		}

		/// <summary>
		/// Asserts that the new minimum does not exceed the current maximum.
		/// </summary>
		public void SetMin(int value)
		{
			Trace.Assert(nullable == false);
			Trace.Assert(max >= value);
			this.min = value;
		}

		public void SetMax(int value)
		{
			Trace.Assert(nullable == false);
			Trace.Assert(min <= value);
			this.max = value;
		}

		/// <summary>
		/// Marks the column optional, so a missing or empty cell keeps this value.
		/// </summary>
		public void SetDefault(int value)
		{
			Trace.Assert(nullable == false);
			nullable = true;
			this.value = value;

			Trace.Assert(this.value >= min);
			Trace.Assert(this.value <= max);
		}

		public int Value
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
				// Text outside int's range, such as "3000000000", or non-numeric text throws and
				// is reported as Overflow.
				this.value = System.Convert.ToInt32(word);
			}
			catch (System.Exception)
			{
				Static.Error.SetLoadFailValueName(key, word);
				return EResult.Overflow;
			}

			// Example: after SetMin(0) and SetMax(100), "150" parses but fails here with
			// IntegerOverflow, while "100" passes because both bounds are inclusive.
			if(this.value < this.min || this.value > this.max)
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
