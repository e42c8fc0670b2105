/*
 * Reads and writes a flat archive of records, each a 4-byte name length, the name in Swift.Infra
 * text encoding, a 4-byte data length and the data, with lengths in BitConverter byte order. Open
 * creates the output file, each Write appends one record, and Close releases the stream; Write and
 * Length need an open stream. Unpack walks a buffer record by record and writes each entry under a
 * target path. On the first failure it deletes the partly written file, stops, and returns false
 * without touching packageList; on success it appends every record's stored name.
 */
namespace NBase.NObject
{
	using System;
	using System.Collections.Generic;
	using System.IO;

	using Swift.Infra;
	using UnityEngine;

	public class Pack
	{
		private Stream output;

		public Pack()
		{
			Order = 0;
		}

		public int Order
		{
			get;
			set;
		}

		public static bool Unpack(byte[] buffer, string path, List<string> packageList)
		{
			int offset = 0;
			bool bSuccess = true;
			List<string> unpackedFiles = new List<string>();
			string realFile = string.Empty;
			int dataSize = 0;

			// A length header cut short makes the read below throw out of Unpack itself, since it
			// sits outside the per-record catch.
			while (offset < buffer.Length)
			{
				string file = null;
				int filenameSize = System.BitConverter.ToInt32(buffer, offset);
				offset += 4;

				try
				{
					realFile = Swift.Infra.IO.Text.Encoding.GetString(buffer, offset, filenameSize);
					offset += filenameSize;

					// Names starting "com" lose 7 characters, "dat" names are kept whole, others
					// lose 3: "xyzfoo/a" becomes "foo/a". Names too short to cut throw inside the
					// try and fail the record.
					string think = realFile.Substring(0, 3).ToLower();
					string entry;
					if(think == "com")
					{
						entry = realFile.Substring(7);
					}
					else if(think == "dat")
					{
						entry = realFile;
					}
					else
					{
						entry = realFile.Substring(3);
					}
					// Rooted paths and ".." segments are refused, so every write stays under path.
					if (false == IsRelativeEntry(entry))
					{
						throw new IOException("Invalid entry name: " + entry);
					}
					file = entry;
					bool hashFlag = false;
					// Contains matches anywhere in the name, so "a.tbl.bak" is hashed too.
					if (file.Contains(".ifo") || file.Contains(".tbl"))
					{
						hashFlag = true;
					}

					try
					{
						//既存のデータがあるときは要素autributeを解除しておく
						if (System.IO.File.Exists(path + file))
						{
							FileAttributes attr = System.IO.File.GetAttributes(path + file);
							attr = attr & ~FileAttributes.ReadOnly;
							System.IO.File.SetAttributes(path + file, attr);
						}
					}
					catch (Exception e)
					{
						Debug.LogError(e.ToString());
						Crittercism.LeaveBreadcrumb(string.Format("SetAttributes Failed. rawFile:{0} /realFile:{1} /offset:{2} /filenameSize:{3}", filenameSize, file, offset, filenameSize));
					}

					dataSize = 0;
					if (System.IO.File.Exists(path + file))
					{
						try
						{
							System.IO.File.Delete(path + file);
						}
						catch
						{
							Trace.Breadcrumb("Failed to delete : " + path + file);
						}
					}

					int size = System.BitConverter.ToInt32(buffer, offset);
					dataSize = size;
					// Free space is checked before copying; the DiskFullException is caught below
					// like any other error and stops the unpack.
					if(NGameProcess.NTitle.NState.LoadResourceReady.GetFreeBytes() < size)
					{
						Crittercism.LeaveBreadcrumb("Disk Full: " + (NGameProcess.NTitle.NState.LoadResourceReady.GetFreeBytes() / 1024 / 1024) + "/" + (size / 1024 / 1024));
						throw new NGameProcess.NTitle.NState.LoadResourceReady.DiskFullException();
					}
					offset += 4;

					// A negative size throws here, and one past the buffer end makes BlockCopy
					// throw; both are caught and fail the record.
					byte[] down = new byte[size];
					System.Buffer.BlockCopy(buffer, offset, down, 0, size);
					if (hashFlag == true)
					{
						uint hashBuf = Swift.Infra.IO.Hash.Get(down);
						Crittercism.LeaveBreadcrumb("mem hash(unpack): " + hashBuf + " len: " + size + " file: " + file);
					}
					System.IO.File.WriteAllBytes(path + file, down);
					offset += size;

					// The stored name with its prefix is recorded, not the stripped entry that was
					// written.
					unpackedFiles.Add(realFile);

					if (hashFlag == true)
					{
						// Rereads the written file so its hash can be logged next to the in-memory
						// hash logged before the write.
						byte[] fileBytes = System.IO.File.ReadAllBytes(path + file);
						uint hashVal = Swift.Infra.IO.Hash.Get(fileBytes);
						Debug.Log("file hash(unpack): " + hashVal + " len: " + fileBytes.Length + " file: " + file);
					}
				}
				catch (Exception e)
				{
					bSuccess = false;
					Debug.LogError(e.ToString());
					if (System.IO.File.Exists(path + file))
					{
						FileAttributes attr = System.IO.File.GetAttributes(path + file);
						Debug.LogError("File attribute : " + attr.ToString());
						Crittercism.LeaveBreadcrumb("File attribute : " + attr.ToString());
					}

					Debug.LogError("Write Failed:" + file);
					Crittercism.LeaveBreadcrumb("Write Failed");
					Crittercism.LeaveBreadcrumb("realFile:" + realFile);
					Crittercism.LeaveBreadcrumb("realFile:" + file);
					Crittercism.LeaveBreadcrumb(string.Format("offset:{0} /filenameSize:{1} / fileSize:{2} / diskMB:{3}", offset, filenameSize, dataSize / 1024 / 1024, NGameProcess.NTitle.NState.LoadResourceReady.GetFreeBytes() / 1024 / 1024));
					Crittercism.LogHandledException(e);
				}

				//unpack error
				if (bSuccess == false)
				{
					Crittercism.LeaveBreadcrumb("Unpack failed:" + file);
					// The read-only flag is cleared so the partial file can be deleted; errors are
					// swallowed and no later record is read.
					try
					{
						//delete
						if (System.IO.File.Exists(path + file))
						{
							FileAttributes attr = System.IO.File.GetAttributes(path + file);
							attr = attr & ~FileAttributes.ReadOnly;
							System.IO.File.SetAttributes(path + file, attr);
							System.IO.File.Delete(path + file);
						}
					}
					catch (Exception)
					{

					}
					break;
				}
			}

			if (bSuccess == false)
			{
				return false;
			}

			// packageList is filled only after every record succeeded, so a failed unpack adds
			// nothing.
			foreach (string unpackedFile in unpackedFiles)
			{
				packageList.Add(unpackedFile);
			}
			return true;
		}

		private static bool IsRelativeEntry(string name)
		{
			// Empty, rooted or ".."-containing names are refused; "a/b.dat" passes, "../b" and
			// "/b" do not.
			if (string.IsNullOrEmpty(name) || System.IO.Path.IsPathRooted(name))
			{
				return false;
			}
			foreach (string part in name.Split('\\', '/'))
			{
				if (part == "..")
				{
					return false;
				}
			}
			return true;
		}

		public void Write(string file)
		{
			using(FileStream input = System.IO.File.OpenRead(file))
			{
				// Only the last path segment is stored, so the source directory structure is not
				// kept in the archive.
				string[] blackList = file.Split("\\/".ToCharArray());

				string name = blackList[blackList.Length - 1];
				byte[] filenameBytes = Swift.Infra.IO.Text.Encoding.GetBytes(name);
				int filenameSize = filenameBytes.Length;
				byte[] filenameBytesSize = BitConverter.GetBytes(filenameSize);

				int dataSize = (int) input.Length;
				byte[] dataBytesSize = BitConverter.GetBytes(dataSize);

				byte[] dataBytes = new byte[input.Length];
				input.Read(dataBytes, 0, dataBytes.Length);

				output.Write(filenameBytesSize, 0, filenameBytesSize.Length);
				output.Write(filenameBytes, 0, filenameBytes.Length);
				output.Write(dataBytesSize, 0, dataBytesSize.Length);
				output.Write(dataBytes, 0, dataBytes.Length);
				// Flushed after each record, so Length reflects every record written so far.
				output.Flush();
			}
		}

		public long Length
		{
			get
			{
				return output.Length;
			}
		}

		public bool Closed
		{
			get
			{
				// True before Open and after Close.
				return (null == output) ? (true) : (false);
			}
		}

		public void Open(string path, string name)
		{
			this.Name = name;

			string file = path + name;
			// File.Create replaces any existing file of that name.
			output = System.IO.File.Create(file);
		}

		public void Close()
		{
			output.Close();
			output = null;
		}

		public string Name { get; private set; }
	}
}
