/*
 * Binds a dummy to its table flyweight. DeserializeEnter reads a ushort index and looks it up in
 * the dummy binary container; a failed lookup is reported through Trace.Fail and leaves Flyweight
 * null. Serialize writes the flyweight's code and index, so it expects the lookup to have
 * succeeded.
 */
using System.Xml;
using Swift.Infra;
using Swift.Infra.IO;
using Logic.NTable.NFlyweight.NDummy;

namespace Logic.NFeature.NProperty
{
	public class Dummy
	{
		//! 프로퍼티
		#region Property
		public Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight Flyweight { get; private set; }
		#endregion
		
		//! 함수
		#region Func
		public Dummy( )
		{ }
		#endregion
		
		#region Deserialize
		public void DeserializeEnter( AReader reader )
		{
			bool bResult;
			
			ushort dummyIndex;
			bResult = reader.Read(out dummyIndex); Logic.NSystem.Static.Trace.Assert(bResult, string.Empty);

			Flyweight = Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance.BinaryContainer.SearchIndex(dummyIndex);
			if(Flyweight == null)
			{
				Logic.NSystem.Static.Trace.Fail("Wrong DummyIndex : " + dummyIndex);
			}
		}
		#endregion

		#region Serialize
		public void Serialize(XmlWriter xmlWriter)
		{
			using(var formatter = new XmlFormatter(xmlWriter, this))
			{
				formatter.Write("code", Flyweight.Code);
				formatter.Write("index", Flyweight.Index);
			}
		}
		#endregion
	}
}
