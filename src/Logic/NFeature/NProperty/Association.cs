/*
 * Stores links from this object to records in other systems, at most one link per link type, each
 * with a foreign ID and a registration time. SetStock inserts or updates a link, and GetStock and
 * RemoveStock handle a missing type without error. Deserialize replaces every link with the ones
 * read from the reader.
 */
namespace Logic.NFeature.NProperty
{
	using System;
	using System.Collections.Generic;
	using Swift.Infra;
	using Swift.Infra.IO;

	/// <summary>다른 구조체와 연동되는 정보를 저장</summary>
	public class Association
	{

		/// <summary>연동목표 구조체 종류</summary>
		public enum Type
		{
			/// <summary>메이플 온라인</summary>
			MapleOnline = 1,
		}

		/// <summary>연동색인 하나</summary>
		public class Stock
		{
			/// <summary>다른 구조체에 대한 색인</summary>
			public string ForeignID { get; set; }
			/// <summary>연동등록 시각</summary>
			public DateTime RegistTime { get; set; }
		}


		Dictionary<int, Stock> stockTree = new Dictionary<int, Stock>();


		public Association() { }


		/// <summary>
		/// An existing link is updated in place, so references obtained earlier from GetStock see
		/// the new values.
		/// </summary>
		public void SetStock(int type, string foreignID, DateTime registTime) {
			bool hasStock = this.stockTree.TryGetValue(type, out Stock stock);
			if (false == hasStock) {
				stock = new Stock();
				this.stockTree.Add(type, stock);
			}
			stock.ForeignID = foreignID;
			stock.RegistTime = registTime;
		}
		/// <summary>다른 구조체와 연동되어있는지 판별</summary>
		public Stock GetStock(Type type) {
			bool hasStock = this.stockTree.TryGetValue((int)type, out Stock stock);
			if (false == hasStock) {
				return null;
			}
			return stock;
		}
		
		public void RemoveStock(Type type) {
			if (false == this.stockTree.ContainsKey((int)type)) {
				return;
			}

			this.stockTree.Remove((int)type);
		}

		#region Serializer
		public void Deserialize(AReader reader) {
			this.Clear();

			Boolean r;

			// The count is a byte, so the stream holds at most 255 links, each stored as a type
			// byte, a foreign ID string and a registration time; a repeated type makes
			// Dictionary.Add throw.
			r = reader.Read(out byte count);
			for (byte i = 0; i < count; i++) {
				r = reader.Read(out byte type);
				r = reader.Read(out string foreignID);
				r = reader.Read(out DateTime registTime);

				Stock stock = new Stock();
				stock.ForeignID = foreignID;
				stock.RegistTime = registTime;
				
				this.stockTree.Add(type, stock);
			}
		}
		#endregion

		public void Clear() {
			this.stockTree.Clear();
		}
	}
}
