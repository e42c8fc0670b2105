/*
 * Accumulates timed bonus amounts per integer type and mirrors some of them into an Option holder.
 * InsertValue checks the type against a HotTimeType table, adds the amount to that type's Stock in
 * ValueTree, and for option sorts raises optionChange and may also merge the amount into an Option
 * list. Callers poll IsValueChange, which clears its flag on read, and IsOptionChange, which stays
 * set until Clear.
 */
using Swift.Infra.Basis;
using System.Collections.Generic;
using UnityEngine;

using Logic.NTable.NSubFlyweight;

namespace Logic
{
	public class HotTime
	{
		/// <summary>
		/// Per-type running record; InsertValue only fills type and value.
		/// </summary>
		public class Stock
		{
			public int type;
			public int value;

			public long bigintValue01;
			public long bigintValue02;

			public System.DateTime datetimeValue01;
			public System.DateTime datetimeValue02;
		}

		public bool optionChange;
		public bool isValueChange;

		private HotTimeType hotTimeType			= new HotTimeType();

		private Dictionary<int, Stock> noTree	= new Dictionary<int, Stock>();
		private Dictionary<int, Stock> valueTree= new Dictionary<int, Stock>();
		private Option option					= new Option();

		public HotTime()
		{
		}
		
		public Dictionary<int, Stock> NoTree
		{
			get { return noTree; }
		}

		public Dictionary<int, Stock> ValueTree
		{
			get { return valueTree; }
		}

		public Option Option
		{
			get { return option; }
		}

		public void Clear()
		{
			optionChange = false;
			isValueChange = false;

			noTree.Clear();
			valueTree.Clear();

			option.IntegerList.Clear();
			option.PercentList.Clear();
			option.PermillList.Clear();
			option.BooleanList.Clear();
		}

		public void InsertValue(int type, int value)
		{
			HotTimeType.TypeData d1 = null;
			bool r = hotTimeType.TypeTree.TryGetValue(type, out d1);
			// Types missing from the HotTimeType table are dropped without touching any tree or
			// flag.
			if( !r )
			{
				return;
			}

			Stock d = null;
			r = valueTree.TryGetValue(type, out d);
			// The first amount for a type creates its Stock at zero, so repeated calls add up:
			// InsertValue(t, 30) then InsertValue(t, 20) leaves value 50.
			if( !r )
			{
				d = new Stock();
				d.type = type;
				d.value = 0;

				valueTree.Add(d.type, d);
			}
			d.value += value;

			// The checks are independent; the option list receives the same raw amount just added
			// to the Stock.
			if( d1.ESort == Logic.HotTimeType.Sort.Option_Integer )
			{
				optionChange = true;
				AddInteger(type, value);
			}

			if( d1.ESort == Logic.HotTimeType.Sort.Option_Percent)
			{
				optionChange = true;
				AddPercent(type, value);
			}

			if( d1.ESort == Logic.HotTimeType.Sort.Option_Permill)
			{
				optionChange = true;
				AddPermill(type, value);
			}

			if( d1.ESort == Logic.HotTimeType.Sort.Option_Boolean)
			{
				optionChange = true;
				AddBoolean(type, value);
			}

			isValueChange = true;
		}

		public bool IsValueChange()
		{
			bool r = isValueChange;
			isValueChange = false;
			return r;
		}

		public bool IsOptionChange()
		{
			return optionChange;
		}

		
		void AddInteger(int type, int value)
		{
			int index = -1;

			if( index < 0 )
			{
				return;
			}

			for(int i = 0; i < option.IntegerList.Count; ++i)
			{
				Option.Integer d = option.IntegerList[i];
				if( index != d.Index )
				{
					continue;
				}

				d.Value += value;
				option.IntegerList[i] = d;
				return;
			}

			Option.Integer entry;
			entry = new Option.Integer();
			entry.Index = index;
			entry.Value = value;
			option.IntegerList.Add(entry);
		}
		
		void AddPercent(int type, int value)
		{
			int index = -1;
			// Only types 1001 and 1002 map to a percent slot; any other type leaves index at -1
			// and the amount never reaches PercentList.
			switch(type)
			{
				case 1001:		index = 2;		break;
				case 1002:		index = 3;		break;

				default:
					break;
			}

			if( index < 0 )
			{
				return;
			}

			Percent v = new Percent(value);
			// The linear search keeps at most one entry per Index: a matching entry takes the
			// amount, otherwise a new one is appended, so type 1001 with 10 then with 5 gives one
			// entry at Index 2 holding the sum of both Percent values.
			for(int i = 0; i < option.PercentList.Count; ++i)
			{
				Option.Percentage d = option.PercentList[i];
				if( index != d.Index )
				{
					continue;
				}

				d.Value += v;
				// Writing d back keeps the change when the list entries are value types.
				option.PercentList[i] = d;
				return;
			}

			Option.Percentage entry;
			entry = new Option.Percentage();
			entry.Index = index;
			entry.Value = v;
			option.PercentList.Add(entry);
		}

		void AddPermill(int type, int value)
		{
			int index = -1;
			// Several types map to non-adjacent slots, for example 2003 to 6 and 2005 to 14;
			// unlisted types are ignored.
			switch(type)
			{
				case 2001:		index = 0;		break;
				case 2002:		index = 1;		break;

				case 2006:		index = 2;		break;
				case 2007:		index = 3;		break;

				case 2003:		index = 6;		break;
				case 2004:		index = 7;		break;

				case 2008:		index = 8;		break;
				case 2009:		index = 9;		break;

				case 2005:		index = 14;		break;
			}

			if( index < 0 )
			{
				return;
			}

			Permill v = new Permill(value);
			for(int i = 0; i < option.PermillList.Count; ++i)
			{
				Option.Permillage d = option.PermillList[i];
				if( index != d.Index )
				{
					continue;
				}

				d.Value += v;
				option.PermillList[i] = d;
				return;
			}

			Option.Permillage entry;
			entry = new Option.Permillage();
			entry.Index = index;
			entry.Value = v;
			option.PermillList.Add(entry);
		}

		void AddBoolean(int type, int value)
		{
			int index = -1;

			if( index < 0 )
			{
				return;
			}

			bool b = (value==0) ? false : true;
			foreach(Option.Boolean d in option.BooleanList)
			{
				if( index != d.Index )
				{
					continue;
				}

				if( !b )
				{
					option.BooleanList.Remove(d);
				}
				return;
			}

			if( !b )
			{
				return;
			}

			Option.Boolean entry;
			entry = new Option.Boolean();
			entry.Index = index;
			
			option.BooleanList.Add(entry);
		}
	}
}
