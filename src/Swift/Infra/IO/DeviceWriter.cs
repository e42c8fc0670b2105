/*
 * An AWriter over a file stream that BeginStream creates or truncates. write pushes the whole
 * buffer and reports its length, and End flushes and closes the stream.
 */
using System;
using System.IO;

namespace Swift.Infra.IO {
	public class DeviceWriter : AWriter, IDisposable {
		/// <summary>
		/// Writes nothing until BeginStream opens the file.
		/// </summary>
		public DeviceWriter() {
		}

		public DeviceWriter(string fileName) {
			BeginStream(fileName);
		}

		public void BeginStream(string fileName) {
			fileStream = new FileStream(fileName, FileMode.Create);
		}

		public void End() {
			Dispose();
		}

		public FileStream fileStream { get; private set; }

		public override uint write(byte[] buffer) {
			fileStream.Write(buffer, 0, buffer.Length);
			return (uint)buffer.Length;
		}

		public void Dispose() {
			fileStream.Flush();
			fileStream.Close();
			fileStream.Dispose();
			// Clearing the reference means any writing after End needs a fresh BeginStream.
			fileStream = null;
		}
	}
}
