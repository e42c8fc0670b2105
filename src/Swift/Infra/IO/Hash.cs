using System;

namespace Swift.Infra.IO {
	/// <summary>
	/// CRC-32 of a byte block (System.IO.Hashing), as logged for downloaded tables and packs.
	/// </summary>
	public static class Hash {
		public static uint Get(byte[] bytes) {
			return System.IO.Hashing.Crc32.HashToUInt32(bytes);
		}

		/// <summary>
		/// The hash of the running game's own code file, sent with the login validation.
		/// </summary>
		public static int Get() {
			return (int)Get(System.IO.File.ReadAllBytes(typeof(Hash).Assembly.Location));
		}
	}
}
