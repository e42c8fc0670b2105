/*
 * Wraps an XmlWriter so that one element is opened when the object is built and closed on Dispose,
 * letting callers nest elements with using blocks. The Write overloads add attributes to the
 * element that is currently open, turning numbers, bools and dates into text with
 * Convert.ToString.
 */
using System;
using System.Xml;

namespace Logic
{
	public class XmlFormatter : IDisposable
	{
		private XmlWriter xmlWriter;

		/// <summary>
		/// The element name is the runtime type name of obj; the base_class attribute is added only
		/// when a value is given.
		/// </summary>
		public XmlFormatter(XmlWriter xmlWriter, object obj, string baseClass = null)
		{
			this.xmlWriter = xmlWriter;
			this.xmlWriter.WriteStartElement(obj.GetType().Name);
			if (null != baseClass)
			{
				this.xmlWriter.WriteAttributeString("base_class", baseClass);
			}
		}

		public XmlFormatter(XmlWriter xmlWriter, string name)
		{
			this.xmlWriter = xmlWriter;
			this.xmlWriter.WriteStartElement(name);
		}

		/// <summary>
		/// Closes whichever element was opened last on the writer, so instances must be disposed in
		/// the reverse order of their creation.
		/// </summary>
		public void Dispose()
		{
			this.xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Attributes must be written before any child element is started; XmlWriter throws if an
		/// attribute follows content.
		/// </summary>
		public void Write(string localName, string value)
		{
			this.xmlWriter.WriteAttributeString(localName, value);
		}

		public void Write(string localName, int value)
		{
			this.xmlWriter.WriteAttributeString(localName, Convert.ToString(value));
		}

		public void Write(string localName, long value)
		{
			this.xmlWriter.WriteAttributeString(localName, Convert.ToString(value));
		}

		public void Write(string localName, ulong value)
		{
			this.xmlWriter.WriteAttributeString(localName, Convert.ToString(value));
		}

		public void Write(string localName, byte value)
		{
			this.xmlWriter.WriteAttributeString(localName, Convert.ToString(value));
		}

		public void Write(string localName, ushort value)
		{
			this.xmlWriter.WriteAttributeString(localName, Convert.ToString(value));
		}

		public void Write(string localName, uint value)
		{
			this.xmlWriter.WriteAttributeString(localName, Convert.ToString(value));
		}

		public void Write(string localName, bool value)
		{
			this.xmlWriter.WriteAttributeString(localName, Convert.ToString(value));
		}

		/// <summary>
		/// Convert.ToString formats a DateTime with the current culture, so the text depends on the
		/// machine's settings.
		/// </summary>
		public void Write(string localName, DateTime value)
		{
			this.xmlWriter.WriteAttributeString(localName, Convert.ToString(value));
		}
	}
}
