/*
 * Holds the handle of the party member with the top aggro and that member's aggro value, reads
 * both from an enter packet, and writes them back out as XML.
 */
using System;
using System.Xml;
using Swift.Infra;
using Swift.Infra.IO;

namespace Logic.NFeature.NProperty
{
	/// <summary>
	/// 어그로에 대한 정보들
	/// 1. 현재 파티에서 탑 어그로를 가진 플레이어의 핸들값
	/// </summary>
	public class Aggro
	{
		public Aggro()
		{

		}

		public uint TopAgentHandle { get; private set; }

		public int AggroValue { get; private set; }

		public void DeserializeEnter(AReader reader)
		{
			Boolean r;

			// The handle is read before the value to match the stream order, and each read is
			// asserted.
			r = reader.Read(out uint topAgentHandle);
			Logic.NSystem.Static.Trace.Assert(r, string.Empty);

			r = reader.Read(out int aggroValue);
			Logic.NSystem.Static.Trace.Assert(r, string.Empty);

			TopAgentHandle = topAgentHandle;
			AggroValue = aggroValue;
		}

		public void Serialize(XmlWriter xmlWriter)
		{
			using (XmlFormatter serializer = new XmlFormatter(xmlWriter, this))
			{
				serializer.Write("TopAgentHandle", TopAgentHandle);
				serializer.Write("Aggrovalue", AggroValue);
			}
		}
	}
}
