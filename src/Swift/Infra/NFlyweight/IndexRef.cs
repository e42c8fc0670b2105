/*
 * Holds a numeric key that refers to a TFlyweight object in another container. Load parses the
 * cell named prefix + name as a ushort. Link then finds the foreign container in
 * Static.ContainerTree by the Sort of TFlyweight's FlyweightAttribute and searches it by that
 * number into Flyweight. Load must run before Link, and ClearTemporaryRes, which drops name and
 * foreign type, only after both.
 */
#define DEBUG

using System.Reflection;
using System;

namespace Swift.Infra.NFlyweight
{
	public class IndexRef<TFlyweight> : IValue where TFlyweight : AFlyweight
	{
        bool nullable;
        ushort value;
        string name;
        string foreignType;
        AFlyweight owner;
        TFlyweight flyweight;
		bool Break;

		public IndexRef(string name, AFlyweight flyweight)
		{
			// TFlyweight must carry FlyweightAttribute; otherwise attr is null and reading Sort
			// throws.
			var attr = (FlyweightAttribute)Attribute.GetCustomAttribute(typeof(TFlyweight), typeof(FlyweightAttribute));
			this.value = 0;
			this.name = name;
			this.owner = flyweight;
			this.foreignType = attr.Sort;
			nullable = false;

			flyweight.ValueList.Add(this);
		}

		public void ClearTemporaryRes()
		{
			name = null;
			foreignType = null;
		}

		/// <summary>
		/// Makes a missing or empty cell load as 0, and lets an unresolved lookup in Link pass
		/// without a report. It can be called only once.
		/// </summary>
		public void SetNullable()
		{
			Trace.Assert(nullable == false);
			nullable = true;
		}

		public string Name
		{
			get { return name; }
		}

		public TFlyweight Flyweight
		{
			get { return flyweight; }
		}

		public ushort Value
		{
			get { return value; }
		}

		public EResult Load(System.Collections.Generic.Dictionary<string, string> row, IContainer container, string prefix)
		{
			Trace.Assert(Break == false);
			string key = prefix + name;
			string word;
			bool exist = row.TryGetValue(key, out word);
			if (exist == false)
			{
				if (nullable)
				{
					// 0 stands for an absent optional reference here, yet Link still searches with
					// it.
					value = 0;
					return EResult.Success;
				}
				Static.Error.SetLoadFailValueName(key, word);
				return EResult.CellIsNotExist;
			}
			if (string.Empty == word)
			{
				if (nullable)
				{
					value = 0;
					return EResult.Success;
				}
				{
					// A required empty cell also drops any previously resolved target.
					flyweight = null;
					Static.Error.SetLoadFailValueName(key, word);
					return EResult.CellIsNull;
				}
			}

			try
			{
				// Accepts 0..65535; "-1", "65536" or non-numeric text throw and are reported as
				// Overflow.
				value = System.Convert.ToUInt16(word);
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
			IContainer foreign_container;
			bool success = Static.ContainerTree.TryGetValue(foreignType, out foreign_container);
			if(success == false)
			{
				var fullname = BuildFullName(string.Empty);
				Static.Error.LinkFail(fullname, foreignType, System.Convert.ToString(this.value));
				return;
			}

			// Outside export mode, a target container marked for export is skipped, and Flyweight
			// keeps whatever it held.
			if (Static.Export == false)
				if (foreign_container.Export == true)
					return;

			// The as cast turns a found object of another type into null, which is then treated as
			// not found.
			flyweight = foreign_container.Search(this.value) as TFlyweight;

			// Only a required reference reports the failure; a nullable one stays null silently.
			if (flyweight == null && nullable == false)
			{
				var fullname = BuildFullName(string.Empty);
				Static.Error.LinkFail(fullname, foreignType, System.Convert.ToString(this.value));
			}
		}

		public string BuildValue()
		{
			return System.Convert.ToString(value);
		}

		public string BuildFullName(string name)
        {
			var parent = owner.BuildFlyweightFullName(name);
            return parent +"."+ this.name;
		}

		public void DebugBreak()
		{
			Break = true;
		}
	}
}
