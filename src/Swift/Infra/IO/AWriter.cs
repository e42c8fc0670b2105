using System;

namespace Swift.Infra.IO {
	/// <summary>
	/// Turns values into bytes and hands them to write, which a device (file, packet) implements.
	/// Numbers are little-endian, bool is one byte (1 or 0), a string is its byte count as a
	/// UInt16 followed by its Text.Encoding bytes, and a DateTime is the Int64 of ToBinary.
	/// Every Write returns the number of bytes written; AReader reads the same layout back.
	/// </summary>
	public abstract class AWriter {
		public abstract uint write(byte[] buffer);

		public virtual UInt32 Write(bool value) {
			return write(new byte[] { (byte)(value ? 1 : 0) });
		}

		public virtual UInt32 Write(byte value) {
			return write(new byte[] { value });
		}

		public virtual UInt32 Write(Int16 value) {
			return write(BitConverter.GetBytes(value));
		}

		public virtual UInt32 Write(UInt16 value) {
			return write(BitConverter.GetBytes(value));
		}

		public virtual UInt32 Write(int value) {
			return write(BitConverter.GetBytes(value));
		}

		public virtual UInt32 Write(UInt32 value) {
			return write(BitConverter.GetBytes(value));
		}

		public virtual UInt32 Write(Int64 value) {
			return write(BitConverter.GetBytes(value));
		}

		public virtual UInt32 Write(UInt64 value) {
			return write(BitConverter.GetBytes(value));
		}

		/// <summary>
		/// A null string is written as an empty one. Longer than 65535 bytes does not fit the
		/// UInt16 count and throws.
		/// </summary>
		public virtual UInt32 Write(string value) {
			byte[] bytes = Text.Encoding.GetBytes(value ?? string.Empty);
			UInt32 writed = Write(checked((UInt16)bytes.Length));
			if(0 == bytes.Length) {
				return writed;
			}
			return writed + write(bytes);
		}

		public virtual UInt32 Write(DateTime value) {
			return Write(value.ToBinary());
		}

		public void WriteInt(int value) {
			Write(value);
		}

		public void WriteLong(Int64 value) {
			Write(value);
		}

		public void WriteString(string value) {
			Write(value);
		}

		/// <summary>
		/// Writes value through the overload of its type; a type without one throws.
		/// </summary>
		public UInt32 Write<T>(T value) {
			switch((object)value) {
			case bool v: return Write(v);
			case byte v: return Write(v);
			case Int16 v: return Write(v);
			case UInt16 v: return Write(v);
			case int v: return Write(v);
			case UInt32 v: return Write(v);
			case Int64 v: return Write(v);
			case UInt64 v: return Write(v);
			case DateTime v: return Write(v);
			}
			if(typeof(T) == typeof(string)) {
				return Write((string)(object)value);
			}
			throw new ArgumentException("No Write for " + typeof(T));
		}
	}
}
