/*
 * Holds a string key that refers to a TFlyweight object in another container. Load only stores the
 * cell text. Link later finds the container registered in Static.ContainerTree under the Sort of
 * TFlyweight's FlyweightAttribute and resolves the key there into Flyweight. Load must therefore
 * precede Link, and ClearTemporaryRes, which drops the name and foreign type, must come after
 * both.
 */
#define DEBUG

using System.Reflection;
using System;
using UnityEngine;

namespace Swift.Infra.NFlyweight
{
	public class CodeRef<TFlyweight> : IValue where TFlyweight : AFlyweight
	{
		bool nullable;
		string value;
		string name;
		string foreignType;
		AFlyweight owner;
		TFlyweight flyweight;
		bool Break;

		public CodeRef(string name, AFlyweight flyweight)
		{
			// TFlyweight must carry FlyweightAttribute; otherwise attr is null and reading Sort
			// throws.
			var attr = (FlyweightAttribute)Attribute.GetCustomAttribute(typeof(TFlyweight), typeof(FlyweightAttribute));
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
		/// Makes a missing or empty cell load as an empty string, and lets an unresolved lookup in
		/// Link pass without a report. It can be called only once.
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

		public string Value
		{
			get { return value; }
		}

		public TFlyweight Flyweight
		{
			get { return flyweight; }
			set { flyweight = value; }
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
					value = string.Empty;
					return EResult.Success;
				}
				Static.Error.SetLoadFailValueName(key, word);
				return EResult.CellIsNotExist;
			}

			if (string.Empty == word)
			{
				if (nullable)
				{
					value = string.Empty;
					return EResult.Success;
				}
				{
					// A required empty cell also drops any previously resolved target.
					flyweight = null;
					Static.Error.SetLoadFailValueName(key, word);
					return EResult.CellIsNull;
				}
			}

			value = word;
			return EResult.Success;
		}

		public void Link(IContainer pairContainer)
		{
			// A value that Load never set is replaced with fixed text, so the lookup and the
			// failure message both have a key.
			if(value == null)
			{
				value = "NullCell";
			}
			IContainer foreign_container;
			bool success = Static.ContainerTree.TryGetValue(foreignType, out foreign_container);
			if (success == false)
			{
				var fullname = BuildFullName(string.Empty);
				Static.Error.LinkFail(fullname, foreignType, this.value);
				return;
			}

			// Outside export mode, references into a container marked for export are skipped, and
			// Flyweight keeps whatever it held.
			if (Static.Export == false)
				if (foreign_container.Export == true)
					return;

			// The as cast turns a found object of another type into null, which is then handled as
			// not found.
			flyweight = foreign_container.Search(value) as TFlyweight;

			// A nullable reference that does not resolve stays null with no report.
			if (flyweight == null && nullable == false)
			{
				var fullname = BuildFullName(string.Empty);
				Static.Error.LinkFail(fullname, foreignType, this.value);
			}
		}

		public string BuildValue()
		{
			return value;
		}

		/// <summary>
		/// Joins the owner's full name and this column's name with a dot; an owner name "Row" and
		/// column "Item" give "Row.Item".
		/// </summary>
		public string BuildFullName(string name)
		{
			var parent = owner.BuildFlyweightFullName(name);
			return parent + "." + this.name;
		}

		public void DebugBreak()
		{
			Break = true;
		}
	}
}
