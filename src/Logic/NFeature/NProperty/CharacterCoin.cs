/*
 * Stores one long value per coin type, and the enum currently defines only Mureung. Insert adds a
 * stock the first time a type is seen and afterwards overwrites that same Stock object, so each
 * type keeps one entry. Deserialize clears the table and reads an int count followed by (int type,
 * long value) pairs. Serialize writes the count and then the same pairs through an XmlFormatter.
 */
using Swift.Infra;
using Swift.Infra.IO;
using System.Collections.Generic;

using System.Xml;
using System;

namespace Logic.NFeature.NProperty
{
	public class CharacterCoin
	{
		public void Clear()
		{
			tree.Clear();
		}

		//! 상수/열거
		#region Enum
		public enum EType
		{
			Mureung = 1,					// 무릉
		}
		#endregion
		public class Stock
		{
			//! 변수
			#region Var
			public long value;
			#endregion

			public Stock(long value)
			{
				this.value = value;
			}
		}

		/// <summary>
		/// Search returns the live Stock, so updating its value in place also reaches callers that
		/// already hold it.
		/// </summary>
		public void Insert(EType type, long value)
		{
			var stock = Search(type);
			if (stock == null)
			{
				tree.Add(type, new Stock(value));
			}
			else
			{
				stock.value = value;
			}
		}

		public Stock Search(EType type)
		{
			// Returns null for a type that has never been inserted.
			return tree.ContainsKey(type) ? tree[type] : null;
		}

		//! 변수
		#region Var
		Dictionary<EType, Stock> tree = new Dictionary<EType, Stock>();
		#endregion

		//! 함수
		#region Func

		public CharacterCoin()
		{
		}
		#endregion
		
		public void Serialize(XmlWriter xmlWriter)
		{
			using (var formatter = new XmlFormatter(xmlWriter, this))
			{
				formatter.Write("count", tree.Count);
				var enumerator = tree.GetEnumerator();
				while (enumerator.MoveNext())
				{
					var stock = enumerator.Current.Value;
					formatter.Write("type", (int) enumerator.Current.Key);
					formatter.Write("value", stock.value);
				}
			}
		}

		public void Deserialize( AReader reader )
		{
			const bool REQUIRE = true;
			
			Clear();

			bool bResult;

			int count;

			bResult = reader.Read(out count);
			// A count of zero or below reads no pairs and leaves the table empty.
			for (int i = 0; i < count; i++)
			{
				int type;
				bResult = reader.Read(out type);

				long value;
				bResult = reader.Read(out value); Trace.Assert( REQUIRE == bResult );

				// The int is cast to EType without a range check, so values outside the enum are
				// stored as they are.
				this.Insert((EType)type, value);
			}
		}
	}
}
