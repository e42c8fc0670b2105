using System;

namespace Swift.Infra.IO {
	/// <summary>
	/// Reads back the layout AWriter writes, through read, which a device (file, packet)
	/// implements and which returns 0 unless it filled the whole buffer. Every Read returns false
	/// and leaves the default value when the device has not the whole value left.
	/// </summary>
	public abstract class AReader {
		public abstract uint read(byte[] buffer);

		private byte[] take(int size) {
			byte[] buffer = new byte[size];
			return (read(buffer) == (uint)size) ? buffer : null;
		}

		public bool Read(out bool value) {
			byte[] bytes = take(1);
			value = (null != bytes) && (0 != bytes[0]);
			return null != bytes;
		}

		public bool Read(out byte value) {
			byte[] bytes = take(1);
			value = (null != bytes) ? bytes[0] : (byte)0;
			return null != bytes;
		}

		public bool Read(out Int16 value) {
			byte[] bytes = take(2);
			value = (null != bytes) ? BitConverter.ToInt16(bytes, 0) : (Int16)0;
			return null != bytes;
		}

		public bool Read(out UInt16 value) {
			byte[] bytes = take(2);
			value = (null != bytes) ? BitConverter.ToUInt16(bytes, 0) : (UInt16)0;
			return null != bytes;
		}

		public bool Read(out int value) {
			byte[] bytes = take(4);
			value = (null != bytes) ? BitConverter.ToInt32(bytes, 0) : 0;
			return null != bytes;
		}

		public bool Read(out UInt32 value) {
			byte[] bytes = take(4);
			value = (null != bytes) ? BitConverter.ToUInt32(bytes, 0) : 0;
			return null != bytes;
		}

		public bool Read(out Int64 value) {
			byte[] bytes = take(8);
			value = (null != bytes) ? BitConverter.ToInt64(bytes, 0) : 0;
			return null != bytes;
		}

		public bool Read(out UInt64 value) {
			byte[] bytes = take(8);
			value = (null != bytes) ? BitConverter.ToUInt64(bytes, 0) : 0;
			return null != bytes;
		}

		/// <summary>
		/// value stays null when the count or the bytes are missing.
		/// </summary>
		public bool Read(out string value) {
			value = null;
			UInt16 size;
			if(false == Read(out size)) {
				return false;
			}
			if(0 == size) {
				value = string.Empty;
				return true;
			}
			byte[] bytes = take(size);
			if(null == bytes) {
				return false;
			}
			value = Text.Encoding.GetString(bytes, 0, size);
			return true;
		}

		/// <summary>
		/// The ReadInt, ReadLong and ReadString forms give the default value (0, null) when the
		/// value is not there.
		/// </summary>
		public int ReadInt() {
			int value;
			Read(out value);
			return value;
		}

		public Int64 ReadLong() {
			Int64 value;
			Read(out value);
			return value;
		}

		public string ReadString() {
			string value;
			Read(out value);
			return value;
		}

		public bool Read(out DateTime value) {
			Int64 binary;
			bool readed = Read(out binary);
			value = readed ? DateTime.FromBinary(binary) : default(DateTime);
			return readed;
		}
	}
}
