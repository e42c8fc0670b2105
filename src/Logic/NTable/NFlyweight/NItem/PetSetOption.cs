/*
 * Defines pet set options: each set code lists Set elements keyed by how many set pets are held,
 * and each element has buff flags and an option. After a row loads, OnAfterLoad indexes the
 * elements by Count and checks that the counts run 1, 2, 3. After validation, OnAfterValidate
 * collects every Dummy pet that points at the set into SetPetTree and requires zero or three of
 * them. Serializer writes these results, together with the item table's BuffFreezerFlyIndex, to a
 * count-prefixed stream. Deserialize rebuilds them as BinaryFlyweight records in
 * Static.HandleIndexTree, whose pets are resolved lazily through DummyData.
 */
namespace Logic.NTable.NFlyweight.NItem
{

	using System;
	using System.Collections.Generic;
	using Swift.Infra;
	using Swift.Infra.NFlyweight;
	using Swift.Infra.IO;
	using Swift.Infra.NSheet;
	using Logic.NTable.NSubFlyweight;

	public class PetSetOption
	{
		[Flyweight("PetSetOption")]
		public class Flyweight : AFlyweight
		{
			/// <summary>
			/// Only Serializer
			/// </summary>
			private static ushort s_handleIndex = 0;
			public class Set : AElement
			{
				public Integer Count;
				public Bool UseFeverBuff;
				public Bool UseSetBuff;
				public NSubFlyweight.Option Option;

				public Set()
				{
					Count = new Integer("Count", this);
					UseFeverBuff = new Bool("UseFeverBuff", this);
					UseSetBuff = new Bool("UseSetBuff", this);
					Option = new NSubFlyweight.Option();

					UseFeverBuff.SetDefault(false);
					UseSetBuff.SetDefault(false);
				}
			}

			public ushort HandleIndex;
			public Code Code;
			public Text SetNameCode;
			public Elements<Set> SetElements;
			/// <summary>
			/// Filled in OnAfterLoad, mapping each element's Count to that element.
			/// </summary>
			public Dictionary<int, Set> CountTree = new Dictionary<int, Set>();

			/// <summary>
			/// Filled in OnAfterValidate with the Dummy flyweights whose pet points at this set,
			/// keyed by their Index.
			/// </summary>
			public Dictionary<int, NDummy.Dummy.Flyweight> SetPetTree = new Dictionary<int, NDummy.Dummy.Flyweight>();

			public Flyweight()
			{
				// Handles are numbered from 1 in construction order across all instances, and the
				// ushort counter wraps after 65535.
				s_handleIndex++;
				HandleIndex = s_handleIndex;
				Code = new Code("Code", this);
				SetNameCode = new Text("SetNameCode", this);
				SetElements = new Elements<Set>("Set", this);
		    }
		}

		class Extend : IExtend
		{
			public Extend()
			{
			}

			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
			{
				var _flyweight = flyweight as Flyweight;

				var index = 0;
				foreach (var element in _flyweight.SetElements)
				{
					// Elements read their option columns under Set[0]., Set[1]. and so on,
					// matching their position in SetElements.
					var heading = string.Format("Set[{0}].", index);
					index++;
					element.Option.Load(heading, row);

					// Index has already been incremented, so the error names the element by its
					// 1-based position. The duplicate is skipped, and the first element with that
					// Count stays.
					if (_flyweight.CountTree.ContainsKey(element.Count.Value) == true)
					{
						Swift.Infra.NSheet.Static.Error.ValidateFail("PetSetOption Table : CountTree Exist Index : " + index);

						Trace.Assert(false);
						continue;
					}

					_flyweight.CountTree.Add(element.Count.Value, element);
				}

				var currentNumber = 0;
				var countTreeEnumerator = _flyweight.CountTree.GetEnumerator();
				while (countTreeEnumerator.MoveNext())
				{
					// Keys are checked against 1, 2, 3 in enumeration order. Counts 1, 2, 3 pass,
					// while 1, 3 fails at the second key because 3 is not 2.
					currentNumber++;

					if (countTreeEnumerator.Current.Key != currentNumber)
					{
						Swift.Infra.NSheet.Static.Error.ValidateFail("PetSetOption Table : Count Order Wrong -> Code :" + _flyweight.Code.Value);
						
						Trace.Assert(false);
					}
				}

				// After the loop, currentNumber equals the number of distinct counts, so exactly
				// three are required; with counts 1 and 3, this check fails as well.
				if (currentNumber != 3)
				{
					Swift.Infra.NSheet.Static.Error.ValidateFail("PetSetOption Table : setOptionCount -> Code :" + _flyweight.Code.Value);
					
					Trace.Assert(false);
				}
			}

			public void OnAfterLink()
			{
			}

			public void OnAfterValidate()
			{
				foreach (var item in PetSetOption.Static.Instance.Container)
				{
					var setOption = item as Flyweight;

					// Every Dummy row is scanned for each set option, so the work grows as sets
					// times dummies. Rows without a pet are skipped.
					foreach(var holder in NDummy.Dummy.Static.Instance.Container)
					{
						var pet = holder as NDummy.Dummy.Flyweight;

			            if (pet.Pet.Null == true)
			                continue;

			            var test = pet.Pet;

			            if (test.PetSetOption.Flyweight != setOption)
			                continue;

						// Add throws if two matching Dummy rows share an Index.
						setOption.SetPetTree.Add((int)pet.Index.Value, pet);
					}

					// A set may have no pets, but if it has any, it must have exactly three.
					if (setOption.SetPetTree.Count != 0 && setOption.SetPetTree.Count != 3)
					{
						Swift.Infra.NSheet.Static.Error.ValidateFail("PetSetOption Table : Set Pet Count is 3 Over -> Code :" + setOption.Code.Value);

						Trace.Assert(false);
					}
				}
			}
		}

		public class BinaryFlyweight
		{
			public class Set
			{
				public int Count;
				public bool UseFeverBuff;
				public bool UseSetBuff;
				public NSubFlyweight.Option Option;

				public Set()
				{
					Option = new NSubFlyweight.Option();
				}
			}

			public class DummyData
			{
				public int FlyweightIndex { get; set; }

				private NDummy.Dummy.BinaryFlyweight dummyBinaryFlyweight;
				
				/// <summary>
				/// The Dummy record is resolved from the Dummy binary container on first read and
				/// then cached, so that container must be loaded first. A miss leaves null and is
				/// searched again next time.
				/// </summary>
				public NDummy.Dummy.BinaryFlyweight DummyBinaryFlyweight
				{
					get
					{
						if (dummyBinaryFlyweight == null)
						{
							dummyBinaryFlyweight = NDummy.Dummy.Static.Instance.BinaryContainer.SearchIndex(FlyweightIndex);
						}

						return dummyBinaryFlyweight;
					}
				}
			}
			
			public ushort HandleIndex;
			public string SetNameCode;
			public Dictionary<int, Set> CountTree = new Dictionary<int, Set>();
			public Dictionary<int, DummyData> SetPetTree = new Dictionary<int, DummyData>();

			public BinaryFlyweight()
			{
			}

			/// <summary>
			/// Returns null when no element has that count.
			/// </summary>
			public Set GetSetElement(int count)
			{
				Set ret;
				CountTree.TryGetValue(count, out ret);

				return ret;
			}
		}

		public class Serializer : ISerializer
		{
			public Serializer()
			{
			}

			public void Serialize(AWriter writer)
			{
				// The item table's BuffFreezerFlyIndex leads the stream so Deserialize restores it
				// before reading the sets.
				var buffIndex = NItem.Item.Static.Instance.BuffFreezerFlyIndex;
				writer.Write(buffIndex);

				// The set count is written up front, and Deserialize reads it to know how many
				// records follow.
				var count = Static.Instance.Container.ListCount;
				writer.Write(count);

				foreach(var item in Static.Instance.Container)
				{
					var setOption = item as Flyweight;	
					
					var handleIndex = setOption.HandleIndex;
					var setName = setOption.SetNameCode.Value;
					
					writer.Write(handleIndex);
					writer.Write(setName);

					var setElementsCount = setOption.SetElements.Count;
					writer.Write(setElementsCount);

					var _elements = setOption.SetElements.GetEnumerator();
					while (_elements.MoveNext())
					{
						var element = _elements.Current;

						var calcCount = element.Count.Value;
						var useFever = element.UseFeverBuff.Value;
						var useSetBuff = element.UseSetBuff.Value;
						
						writer.Write(calcCount);
						writer.Write(useFever);
						writer.Write(useSetBuff);
						
						// The option data follows each element's three fields, and Deserialize
						// reads it back in the same place.
						NSubFlyweight.Option.Serialize(element.Option, writer);
					}

					var petSetCount = setOption.SetPetTree.Count;
					writer.Write(petSetCount);

					var _setPet = setOption.SetPetTree.GetEnumerator();

					while (_setPet.MoveNext())
					{
						var setPet = _setPet.Current;

						// Only the pet keys, which are the Dummy Index values, are written; the
						// binary side resolves them to Dummy records later through DummyData.
						var petIndex = setPet.Key;
						writer.Write(petIndex);
					}
				}
			}

			public void Deserialize(AReader reader)
			{
				bool read = true;
				int buffIndex;
				reader.Read(out buffIndex);
				NItem.Item.Static.Instance.BuffFreezerFlyIndex = buffIndex;
				
				int count;
				read = reader.Read(out count);
				// Only this count read is asserted; failed reads after it go unchecked.
				Trace.Assert(true == read);

				for (int i = 0; i < count; i++)
				{
					ushort handleIndex;
					read = reader.Read(out handleIndex);

					String setName;
					read = reader.Read(out setName);

					var binaryFlyweight = new BinaryFlyweight();
					binaryFlyweight.HandleIndex = handleIndex;
					binaryFlyweight.SetNameCode = setName;

					int elementCount = 0;
					read = reader.Read(out elementCount);
					for (int j = 0; j < elementCount; j++)
					{
						var set = new BinaryFlyweight.Set();
						int calcCount;
						read = reader.Read(out calcCount);

						bool useFeverBuff;
						read = reader.Read(out useFeverBuff);

						bool useSetBuff;
						read = reader.Read(out useSetBuff);

						set.Count = calcCount;
						set.UseFeverBuff = useFeverBuff;
						set.UseSetBuff = useSetBuff;
						NSubFlyweight.Option.Deserialize(set.Option, reader);
						
						// Elements are keyed by Count, which OnAfterLoad kept unique before
						// serialization.
						binaryFlyweight.CountTree.Add(set.Count, set);
					}

					int petSetCount = 0;
					read = reader.Read(out petSetCount);

					for (int j = 0; j < petSetCount; j++)
					{
						int key;
						reader.Read(out key);

						var dummyData = new BinaryFlyweight.DummyData();
						dummyData.FlyweightIndex = key;

						binaryFlyweight.SetPetTree.Add(key, dummyData);
					}

					// A repeated handle makes Dictionary.Add throw.
					Static.Instance.HandleIndexTree.Add(handleIndex, binaryFlyweight);
				}
			}

			public void Link()
			{
			}

			public void Validate()
			{
			}
		}

		public class Static : Facade<Flyweight>
		{
			public Dictionary<ushort, BinaryFlyweight> HandleIndexTree { get; private set; }

			public Static()
				: base(new Extend())
			{
				HandleIndexTree = new Dictionary<ushort, BinaryFlyweight>();

				SetSerializer(new Serializer());
			}

			private static Static instance = new Static();

			public static Static Instance
			{
				get { return instance; }
			}
		}
	}
}
