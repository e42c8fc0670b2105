/*
 * Holds a string key that refers to the parent level of a TFlyweight container rather than to its
 * rows. Load stores the cell text. Link finds the TFlyweight container in Static.ContainerTree by
 * the Sort of its FlyweightAttribute, moves to that container's Parent, and resolves the key there
 * into Flyweight. ClearTemporaryRes drops name and foreign type, so it belongs after Link and any
 * error reporting.
 */
#define DEBUG

using System.Reflection;
using System;

namespace Swift.Infra.NFlyweight
{
	public class ParentCodeRef<TFlyweight> : IValue where TFlyweight : AFlyweight
	{
		bool nullable;
		string value;
		string name;
		string foreignType;
		AFlyweight owner;
		TFlyweight flyweight;
		bool Break;

		public ParentCodeRef(string name, AFlyweight flyweight)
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
		/// Makes a missing or empty cell load as an empty string, and lets an unresolved lookup
		/// pass without a report. It can be called only once.
		/// </summary>
		public void SetNullable()
		{
			Trace.Assert(nullable == false);
			nullable = true;
		}

		public string Value
		{
			get { return value; }
		}

		public string Name
		{
			get { return name; }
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
					// A required empty cell still resets value to empty and drops the resolved
					// target before CellIsNull is reported.
					value = string.Empty;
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
			IContainer foreign_container;
			bool success = Static.ContainerTree.TryGetValue(foreignType, out foreign_container);
			if (success == false)
			{
				var fullname = BuildFullName(string.Empty);
				Static.Error.LinkFail(fullname, foreignType, this.value);
				return;
			}

			// Lookups go to the target container's Parent, where parents are registered by code,
			// not to the target container itself.
			var others_parent = foreign_container.Parent;

			// Outside export mode, the link is skipped if either the target container or its
			// parent is marked for export.
			if (Static.Export == false)
				if (foreign_container.Export == true || others_parent.Export == true)
					return;

			// The as cast makes a parent of another type count as not found.
			flyweight = others_parent.Search(value) as TFlyweight;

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
