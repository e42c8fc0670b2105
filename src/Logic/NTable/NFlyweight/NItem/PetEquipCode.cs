/*
 * Defines the PetEquipCode table in two forms: a sheet-loaded Flyweight held in the Static
 * facade's container, and a BinaryFlyweight rebuilt from a binary stream. Serializer.Serialize
 * walks the facade's container and writes each row as a handle, the code text, a dummy count and
 * the dummy indexes. Deserialize reads those records back into Static.IndexContainer, keyed by
 * handle. Link then turns each record's stored dummy indexes into DummyTree entries taken from the
 * Dummy binary container. Deserialize must finish, and the Dummy binary container must be filled,
 * before Link runs.
 */
namespace Logic.NTable.NFlyweight.NItem
{

	using System;
	using System.Collections.Generic;
	using Swift.Infra.NFlyweight;
	using Swift.Infra.IO;
	using Swift.Infra.NSheet;
	using Swift.Infra;

	public class PetEquipCode
	{
		[Flyweight("PetEquipCode")]
		public class Flyweight : AFlyweight
		{
			/// <summary>
			/// Only Serializer
			/// </summary>
			private static ushort s_handleIndex;

			public ushort HandleIndex;
			public Text Code;

			public Flyweight()
			{
				// Handles are numbered from 1 in construction order across all instances, so the
				// first Flyweight built gets 1 and the third gets 3. Because the counter is a
				// ushort, it wraps to 0 after 65535.
				s_handleIndex++;
				HandleIndex = s_handleIndex;
				Code = new Text("Code", this);
				DummyTree = new Dictionary<NDummy.Dummy.Flyweight, NDummy.Dummy.Flyweight>();
			}

			public Dictionary<NDummy.Dummy.Flyweight, NDummy.Dummy.Flyweight> DummyTree { get; private set; }
		}

		class Extend : IExtend
		{
			public Extend()
			{
			}

			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
			{
			}

			public void OnAfterLink()
			{
			}

			public void OnAfterValidate()
			{
			}
		}

		public class BinaryFlyweight
		{
			public ushort HandleIndex;
			public String Code;
			public List<ushort> DummyIndexList = new List<ushort>();

			public BinaryFlyweight()
			{
				DummyTree = new Dictionary<NDummy.Dummy.BinaryFlyweight, NDummy.Dummy.BinaryFlyweight>();
			}

			public Dictionary<NDummy.Dummy.BinaryFlyweight, NDummy.Dummy.BinaryFlyweight> DummyTree { get; private set; }
		}

		public class Serializer : ISerializer
		{
			public Serializer()
			{
			}

			public void Serialize(AWriter writer)
			{
				foreach (var flyweight in Static.Instance.Container)
				{
					var _flyweight = flyweight as Flyweight;

					var handleIndex = _flyweight.HandleIndex;
					var code = _flyweight.Code.Value;

					writer.Write(handleIndex);
					writer.Write(code);

					// The count is written ahead of the indexes so Deserialize knows how many
					// indexes follow.
					var count = _flyweight.DummyTree.Count;
					writer.Write(count);

					foreach(var element in _flyweight.DummyTree)
					{
						var dummyIndex = element.Value.Index.Value;
						writer.Write(dummyIndex);
					}
				}
			}

			public void Deserialize(AReader reader)
			{
				// Records are read until reading a handle fails. The stream carries no record
				// count, so it must end right after the last record.
				while (true)
				{
					ushort handleIndex;
					String code;
					bool read = reader.Read(out handleIndex);

					if (false == read)
					{
						break;
					}

					reader.Read(out code);

					var binaryFly = new PetEquipCode.BinaryFlyweight();

					binaryFly.HandleIndex = handleIndex;
					binaryFly.Code = code;

					int dummyCount;
					reader.Read(out dummyCount);

					for (int i = 0; i < dummyCount; i++)
					{
						ushort dummyIndex;
						reader.Read(out dummyIndex);

						binaryFly.DummyIndexList.Add(dummyIndex);
					}

					// A repeated handle makes Dictionary.Add throw and ends the read.
					PetEquipCode.Static.Instance.IndexContainer.Add(handleIndex, binaryFly);
				}
			}

			public void Link()
			{
				var enumerator = Static.Instance.IndexContainer.GetEnumerator();

				while (enumerator.MoveNext())
				{
					var binary = enumerator.Current.Value;

					foreach (var dummyIndex in binary.DummyIndexList)
					{
						// Each index is looked up in the Dummy binary container, which must
						// already be loaded. A repeated index within one record makes Add throw.
						var finder = NDummy.Dummy.Static.Instance.BinaryContainer.SearchIndex(dummyIndex);
						binary.DummyTree.Add(finder, finder);
					}

					// The list is dropped once it is resolved, so Link can run only once per
					// deserialized record; a second pass would meet a null list.
					binary.DummyIndexList.Clear();
					binary.DummyIndexList = null;
				}
			}

			public void Validate()
			{
			}
		}

		public class Static : Facade<Flyweight>
		{
			public Dictionary<ushort, BinaryFlyweight> IndexContainer = new Dictionary<ushort, BinaryFlyweight>();

			public Static()
				: base(new Extend())
			{
				IndexContainer = new Dictionary<ushort, BinaryFlyweight>();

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
