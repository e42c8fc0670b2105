/*
 * Attendance tables are read from a stream into a shared container, written to a local binary
 * file, and read back from that file later. Deserialize reads a load flag, a version and nested
 * attendance, calendar and day records. It empties the container held by Static.Instance, inserts
 * each attendance and then calls Save. Save writes a protocol number, the version and the same
 * nesting with a count before each level. Load reads that file only while the container is empty
 * and the protocol matches, and each Day turns its item index into a flyweight when it is built.
 */
using System;	//DateTime
using System.Collections.Generic;
namespace Logic.NTable.NDynamic
{
	public class Attendance
	{
		public Attendance()
		{
			CalenderTree = new Dictionary<int, Calender>();
		}

		/// <summary>
		/// ID
		/// </summary>
		  public UInt32 Index {	get; private set; }

		/// <summary>
		/// 종류
		/// </summary>
		  public String Type {	get; private set; }

		/// <summary>
		/// 달력 목록 : int = calender의 index
		/// </summary>
		  public Dictionary<int, Calender> CalenderTree { get; private set; }


		/// <summary>
		/// Attendance의 역직렬화 함수
		/// </summary>
		/// <param name="reader">Swift.Infra.IO.AReader</param>
		public static void Deserialize( Swift.Infra.IO.AReader reader )
		{
			bool flagLoad = false;
			// When the flag is false the method returns at once, so the container, its version and
			// the saved file stay as they were.
			reader.Read( out flagLoad );
			if( !flagLoad )
				return;
			string version = null;
			reader.Read( out version );

			var container = Static.Instance.AttendanceContainer;
			// Clearing first keeps Insert, which uses Dictionary.Add, from throwing on indices
			// left from an earlier Deserialize or Load.
			container.Clear();
			container.Version = version;

			UInt32 CountAttendance;
			// The reads below must follow the sender's field order exactly: attendance index, type
			// and calendar count, then per calendar its index, expiry and day count, then eight
			// values per day.
			reader.Read( out CountAttendance );

			for( int c = 0; c < CountAttendance; c++ )
			{
				UInt32 attendanceIndex;
				UInt32 CountCalender;
				reader.Read( out attendanceIndex );
				String attendanceType;
				reader.Read( out attendanceType );
				reader.Read( out CountCalender );

				var attendance = new Attendance();
				attendance.Index = attendanceIndex;
				attendance.Type = attendanceType;

				for( int calo = 0; calo < CountCalender; calo++ )//calender
				{
					DateTime expire;
					int calenderIndex;
					UInt32 CountDay;
					reader.Read( out calenderIndex );
					reader.Read( out expire );
					reader.Read( out CountDay );
					// The calendar is keyed by the index read from the stream, so two calendars
					// with the same index in one attendance make the Add below throw.
					var calender = new Calender( calenderIndex, expire );

					for( int d = 0; d < CountDay; d++ )//day
					{
						int index;
						bool hotDay, specialDay;
						int crystal, money, goldLeaf, itemCount, itemIndex;
						reader.Read( out index );
						reader.Read( out hotDay );
						reader.Read( out specialDay );
						reader.Read( out crystal );
						reader.Read( out money );
						reader.Read( out goldLeaf );
						reader.Read( out itemCount );
						reader.Read( out itemIndex );

						var day = new global::Logic.NTable.NDynamic.Attendance.Calender.Day(
							index,
							hotDay,
							specialDay,
							crystal,
							money,
							goldLeaf,
							itemCount,
							itemIndex );
						// A repeated day index within one calendar throws here. The container then
						// keeps only the attendances inserted so far, and Save is never reached.
						calender.dayTree.Add( index, day );
					}//end for day
					attendance.CalenderTree.Add( calenderIndex, calender );
				}//end for calender
				container.Insert( attendance );
			}//end for count
			// The file is rewritten only after every record has been read, so Load can later
			// rebuild this same data.
			container.Save();
		}

		/// <summary>
		/// Keyed store of Attendance objects by Index, filled either by Deserialize or by Load from
		/// the binary file.
		/// </summary>
		public class Container
		{
			public Container()
			{
				Version = string.Empty;
			}

			//defines
			private const int protocol = 1;

			// instances
			private Dictionary<uint, Attendance> tree = new Dictionary<uint, Attendance>();

			// accessors
			public string Version { get; set; }

			/// <summary>
			/// Throws if an attendance with the same Index is already stored.
			/// </summary>
			public void Insert( Attendance attendance )
			{
				tree.Add( attendance.Index, attendance );
			}

			public void Clear()
			{
				tree.Clear();
			}

			/// <summary>
			/// Writes int protocol, version, int attendance count, then per attendance its index,
			/// type and calendar count, per calendar its index, expiry and day count, and per day
			/// eight values; Load reads them in this order.
			/// </summary>
			public void Save()
			{
				System.IO.Directory.CreateDirectory( Static.Instance.TablePath );
				using( Swift.Infra.IO.DeviceWriter writer = new Swift.Infra.IO.DeviceWriter( Static.Instance.TablePath + "/attendance.bin" ) )
				{
					var version = Version;
					writer.Write( protocol );
					writer.Write( version );

					var countAtt = tree.Count;
					writer.Write( countAtt );
					foreach( var att in tree )
					{
						var index = att.Value.Index;
						var type = att.Value.Type;
						writer.Write( index );
						writer.Write( type );

						var countCalender = att.Value.CalenderTree.Count;
						writer.Write( countCalender );
						foreach( var calender in att.Value.CalenderTree )
						{
							var id = calender.Value.Index;
							var expire = calender.Value.Expire;
							writer.Write( id );
							writer.Write( expire );

							var countDay = calender.Value.dayTree.Count;
							writer.Write( countDay );
							foreach( var day in calender.Value.dayTree )
							{
								var dayIndex = day.Value.index;
								var hotDay = day.Value.hotDay;
								var specialDay = day.Value.specialDay;
								var crystal = day.Value.crystal;
								var money = day.Value.money;
								var goldLeaf = day.Value.goldLeaf;
								var itemCount = day.Value.itemCount;
								// A day whose flyweight is null is written with item index 0, so
								// after a Load it carries index 0 instead of the value first read.
								int ItemIndex = 0;
								if( day.Value.flyweight != null )
								{
									ItemIndex = day.Value.flyweight.Index.Value;
								}

								writer.Write( dayIndex );
								writer.Write( hotDay );
								writer.Write( specialDay );
								writer.Write( crystal );
								writer.Write( money );
								writer.Write( goldLeaf );
								writer.Write( itemCount );
								writer.Write( ItemIndex );
							}
						}
					}
				}
			}

			public void Load()
			{
				// A filled container is left alone, so data from Deserialize is not replaced and
				// no key is added twice.
				if( tree.Count > 0 )
					return;

				string path = Static.Instance.TablePath + "/attendance.bin";
				// Without the file the container stays empty and Version keeps its previous value.
				if( !System.IO.File.Exists( path ) )
					return;

				using( Swift.Infra.IO.DeviceReader reader = new Swift.Infra.IO.DeviceReader( path ) )
				{
					int p;
					reader.Read( out p );
					// A file written with another protocol number is ignored, and nothing is read
					// past the protocol value.
					if( p != protocol )
						return;

					string version;
					reader.Read( out version );
					Version = version;

					int countAttendance;
					// Counts are read as int here, matching the int values Save writes from
					// Dictionary.Count.
					reader.Read( out countAttendance );

					for( int c = 0; c < countAttendance; c++ )
					{
						uint attendanceIndex;
						int countCalender;
						reader.Read( out attendanceIndex );
						String attendanceType;
						reader.Read( out attendanceType );
						reader.Read( out countCalender );

						var attendance = new Attendance();
						attendance.Index = attendanceIndex;
						attendance.Type = attendanceType;

						for( int calo = 0; calo < countCalender; calo++ )
						{
							int calenderIndex;
							DateTime expire;
							int countDay;
							reader.Read( out calenderIndex );
							reader.Read( out expire );
							reader.Read( out countDay );

							var calender = new Calender( calenderIndex, expire );

							for( int d = 0; d < countDay; d++ )
							{
								int index;
								bool hotDay, specialDay;
								int crystal, money, goldLeaf, itemCount, itemIndex;
								reader.Read( out index );
								reader.Read( out hotDay );
								reader.Read( out specialDay );
								reader.Read( out crystal );
								reader.Read( out money );
								reader.Read( out goldLeaf );
								reader.Read( out itemCount );
								reader.Read( out itemIndex );

								var day = new global::Logic.NTable.NDynamic.Attendance.Calender.Day(
									index,
									hotDay,
									specialDay,
									crystal,
									money,
									goldLeaf,
									itemCount,
									itemIndex );
								calender.dayTree.Add( index, day );
							}
							attendance.CalenderTree.Add( calenderIndex, calender );
						}
						// Same effect as Insert: a repeated attendance index in the file throws.
						tree.Add( attendanceIndex, attendance );
					}
				}
			}

			/// <summary>
			/// Returns the live dictionary, so changes made by callers show up in later Save calls.
			/// </summary>
			public System.Collections.Generic.IDictionary<uint, Attendance> Tree { get { return tree; } }
		}

		/// <summary>
		/// One calendar of an attendance, holding its days keyed by day index and an expiry time.
		/// </summary>
		public class Calender
		{
			/// <summary>
			/// 일자목록 : int = index
			/// </summary>
			public Dictionary<int, Day> dayTree = new Dictionary<int, Day>();

			/// <summary>
			/// 달력 생성자
			/// </summary>
			/// <param name="index">calender_id</param>
			/// <param name="expire">만료 일자</param>
			public Calender( int index, DateTime expire )
			{
				this.Index = index;
				this.Expire = expire;
				// Replaces the dictionary made by the field initializer, so every calendar starts
				// with an empty day list.
				dayTree = new Dictionary<int, Day>();
			}

			/// <summary>
			/// 달력 index
			/// </summary>
			public int Index { get; private set; }//int

			/// <summary>
			/// 만료 시간
			/// </summary>
			public DateTime Expire { get; private set; }

			/// <summary>
			/// 출석 받을 수 있는 날
			/// </summary>
			public class Day
			{
				/// <summary>
				/// 날 index
				/// </summary>
				public int index { get; private set; }

				/// <summary>
				/// 핫데이
				/// </summary>
				public bool hotDay { get; private set; }

				/// <summary>
				/// 스페셜한데이
				/// </summary>
				public bool specialDay { get; private set; }

				/// <summary>
				/// 크리스탈
				/// </summary>
				public int crystal { get; private set; }

				/// <summary>
				/// 돈
				/// </summary>
				public int money { get; private set; }

				/// <summary>
				/// 골드엽
				/// </summary>
				public int goldLeaf { get; private set; }

				/// <summary>
				/// 아이템 개수
				/// </summary>
				public int itemCount { get; private set; }

				/// <summary>
				/// Set in the constructor from the item lookup and may be null; Save writes 0 for
				/// it in that case.
				/// </summary>
				public Logic.NTable.NFlyweight.NItem.Item.Flyweight flyweight;

				public Day( int index,
					bool hotDay,
					bool specialDay,
					int crystal,
					int money,
					int goldLeaf,
					int itemCount,
					int itemIndex )
				{
					this.index = index;
					this.hotDay = hotDay;
					this.specialDay = specialDay;
					this.crystal = crystal;
					this.money = money;
					this.goldLeaf = goldLeaf;
					this.itemCount = itemCount;

					// The lookup runs when the day is built, so what the item container holds at
					// that moment decides this flyweight, for Deserialize and Load alike.
					flyweight = global::Logic.NTable.NFlyweight.NItem.Item.Static.Instance.Container.SearchIndex( itemIndex );
				}
			}
		}
	}
}
