
/*
 * Holds a column that names a strategy and resolves it through the supplied Register. Load stores
 * the cell text and looks it up at once, so this column needs no Link step. A non-null text, set
 * by SetDefault, is what makes the column optional, since there is no separate nullable flag.
 */
namespace Swift.Infra.NFlyweight
{
	public class StrategyRef : IValue
	{
		string name;
		string value;
		AFlyweight parent;
		IStrategy strategy;
		Register register;
		bool Break;

		public StrategyRef(string name, AFlyweight flyweight, Register register)
		{
			this.name = name;
			this.value = null;
			flyweight.ValueList.Add(this);
			this.parent = flyweight;
			this.register = register;
			this.strategy = null;
		}

		public string Name
		{
			get { return name; }
		}

		public string Text
		{
			get { return value; }
		}

		public IStrategy Value
		{
			get { return strategy; }
		}

		public void ClearTemporaryRes()
		{
			name = null;
		}

		/// <summary>
		/// Re-resolves Value from the current text, for example after SetDefault has changed it.
		/// </summary>
		public void SetStrategy()
		{
			strategy = register.Search(this.value);
		}

		public void SetDefault(string value)
		{
			this.value = value;
		}

		public EResult Load(System.Collections.Generic.Dictionary<string, string> row, IContainer container, string prefix)
		{
			Trace.Assert(Break == false);

			string key = prefix + this.name;
			string word;
			bool exist = row.TryGetValue(key, out word);
			if (exist == false)
			{
				// Any non-null text, whether from SetDefault or from an earlier Load, stands in
				// for the missing cell.
				if (this.value != null)
				{
					strategy = register.Search(this.value);
					return EResult.Success;
				}
				Static.Error.SetLoadFailValueName(key, word);
				return EResult.CellIsNotExist;
			}
			// Without a fallback, an empty cell gives CellIsNull while a missing column gives
			// CellIsNotExist.
			if (string.Empty == word)
			{
				if (this.value != null)
				{
					strategy = register.Search(this.value);
					return EResult.Success;
				}
				Static.Error.SetLoadFailValueName(key, word);
				return EResult.CellIsNull;
			}

			// The loaded word replaces the text, so it also becomes the fallback for any later
			// Load on this instance.
			this.value = word;
			strategy = register.Search(this.value);

			return EResult.Success;
		}

		public void Link(IContainer pairContainer)
		{
		}

		public string BuildValue()
		{
			return value;
		}

		public string BuildFullName(string name)
		{
			var parent = this.parent.BuildFlyweightFullName(name);
			return parent +"."+ this.name;
		}

		public void DebugBreak()
		{
			Break = true;
		}
	}
}
