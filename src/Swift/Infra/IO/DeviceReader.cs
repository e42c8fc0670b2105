/*
 * An AReader over a read-only file stream opened at construction, with other readers allowed to
 * share the file. End and Dispose close the stream.
 */
using System;
using System.IO;

namespace Swift.Infra.IO {
	public class DeviceReader : AReader, IDisposable {
		public DeviceReader(string fileName) {
			fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
		}

		public void End() {
			Dispose();
		}

		public FileStream fileStream { get; private set; }

		public void Seek(int offset) {
			fileStream.Seek(offset, SeekOrigin.Begin);
		}

		public override uint read(byte[] buffer) {
			int n = fileStream.Read(buffer, 0, buffer.Length);
			// A short read reports 0 rather than the partial count, so callers treat any result
			// other than the buffer length as failure.
			return (n != buffer.Length) ? 0 : (uint)buffer.Length;
		}

		public void Dispose() {
			fileStream.Close();
			fileStream.Dispose();
			fileStream = null;
		}
	}
}
