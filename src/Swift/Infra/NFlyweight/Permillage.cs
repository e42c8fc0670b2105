/*
 * Holds one Permill column. The constructor creates the Permill object and registers the column in
 * the owner's ValueList. Load hands the cell text to Permill.Set, BuildValue writes
 * Permill.RawValue, and SetDefault makes the column optional by setting a numerator and
 * denominator up front.
 */
using Swift.Infra.Basis;

namespace Swift.Infra.NFlyweight
{
	public class Permillage : IValue
	{
		Permill value;
		string name;
		bool nullable;
		AFlyweight parent;
		bool Break;

		public Permillage(string name, AFlyweight flyweight)
		{
			nullable = false;
			this.name = name;
			this.parent = flyweight;
			this.value = new Permill();
			flyweight.ValueList.Add(this);
		}

		public void ClearTemporaryRes()
		{
			name = null;
		}

		/// <summary>
		/// Sets the fallback that a missing or empty cell keeps and marks the column optional; it
		/// can be called only once.
		/// </summary>
		public void SetDefault(int numerator, int denominator)
		{
			Trace.Assert(nullable == false);
			nullable = true;
			this.value.Set(numerator, denominator);
		}

		public Permill Value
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

			// Any exception from Permill.Set, whatever its cause, is reported as Overflow.
			try
			{
				this.value.Set(word);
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
			// Exports RawValue rather than the loaded text, so the output follows Permill's own
			// stored form.
			return System.Convert.ToString(this.value.RawValue);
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
