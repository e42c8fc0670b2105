/*
 * Writes records through a wrapped writer while recording, for each record, the byte offset where
 * it starts together with its code, its index or both. It then serializes that offset table and
 * reads it back to seek a file reader straight to one record. The Write overrides forward to the
 * wrapped writer and add the reported byte count to writed, which AddWrite uses as the current
 * offset, so AddWrite must be called just before a record's first write. Readers open lazily on
 * lookup, and a shared static ReadCloser closes all of them.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.IO;
using UnityEngine;

namespace Swift.Infra.NFlyweight {
	/// <summary>
	/// 编辑物理索引
	/// </summary>
	public class FileTable : AWriter {
		/// <summary>
		/// 包含所有文件读写器的索引表
		/// </summary>
		public class ReadCloser {
			private int lastTick;
			private List<FileTable> fileTableList = new List<FileTable>();

			public ReadCloser() {
                lastTick = Environment.TickCount;
			}

			/// <summary>
			/// A table is registered each time its reader opens, and ForceClose empties the list,
			/// so a reopened reader registers again.
			/// </summary>
			public void Regist(FileTable fileTable) {
				fileTableList.Add(fileTable);
			}

			/// <summary>
			/// 每隔一秒关闭所有文件
			/// </summary>
			public void Update() {
				// Closes at most once per 1000 ms of Environment.TickCount; calls inside that
				// window return without closing.
				int tick = Environment.TickCount;
				if(tick - lastTick < 1000) {
					return;
				}
				else {
					lastTick = tick;
				}
				ForceClose();
			}

			public void ForceClose() {
				foreach(FileTable fileTable in fileTableList) {
					fileTable.closeReader();
				}
				fileTableList.Clear();
			}
		}

		/// <summary>
		/// 关闭所有文件
		/// </summary>
		private static ReadCloser s_readCloser = new ReadCloser();

		/// <summary>
		/// Key written at one offset; Code null or Index 0 mean that part was not given.
		/// </summary>
		private struct OffsetPair {
			public string Code;
			public UInt16 Index;
		}

		/// <summary>
		/// 物理索引的类型
		/// </summary>
		public enum Type {
			/// <summary>
			/// 仅包含UInt16
			/// </summary>
			IndexOnly,
			/// <summary>
			/// 仅包含String
			/// </summary>
			CodeOnly,
			/// <summary>
			/// 同时包含UInt16和String
			/// </summary>
			Both,
		}
		/// <summary>
		/// 已经写了的字节数
		/// </summary>
		private int writed = 0;
		/// <summary>
		/// 位置树
		/// </summary>
		private Dictionary<int, OffsetPair> offsetTree = null;
		private Dictionary<UInt16, int> indexTree;

		/// <summary>
		/// 索引树的只读属性
		/// </summary>
		/// <value>The index tree.</value>
		public Dictionary<UInt16, int> IndexTree {
			get {
				return indexTree;
			}
		}

		/// <summary>
		/// Offset by code, filled by Deserialize and null for IndexOnly tables; indexTree is the
		/// same by index and null for CodeOnly. Which trees exist decides the fields Serialize
		/// writes and Deserialize reads.
		/// </summary>
		private Dictionary<string, int> codeTree;
		private DeviceReader deviceReader = null;
		private AWriter writer = null;

		private Type type;
		/// <summary>
		/// Type only decides which lookup dictionaries exist; any value outside the three enum
		/// members throws.
		/// </summary>
		public FileTable(Type type, bool forceDeserialize = false) {
			this.type = type;
			ForceDeserialize = forceDeserialize;
			switch(this.type) {
			case Type.IndexOnly:
				indexTree = new Dictionary<UInt16, int>();
				break;
			case Type.CodeOnly:
				codeTree = new Dictionary<string, int>();
				break;
			case Type.Both:
				indexTree = new Dictionary<UInt16, int>();
				codeTree = new Dictionary<string, int>();
				break;
			default:
				throw new Exception("Wrong Type");
			}
		}

		private string path;

		public bool ForceDeserialize {
			get;
			set;
		}

		/// <summary>
		/// 添加带索引值的写入的位置
		/// </summary>
		/// <param name="index">Index.</param>
		public void AddWrite(UInt16 index) {
			if(null == offsetTree) {
				offsetTree = new Dictionary<int, OffsetPair>();
			}
			// Records the current byte count as this record's offset; two AddWrite calls with no
			// write between them hit the same key and throw ArgumentException.
			offsetTree.Add(writed, new OffsetPair() { Code = null, Index = index });
		}

		/// <summary>
		/// 添加带名称写入的位置
		/// </summary>
		/// <param name="code">Code.</param>
		public void AddWrite(string code) {
			if(null == offsetTree) {
				offsetTree = new Dictionary<int, OffsetPair>();
			}
			offsetTree.Add(writed, new OffsetPair() { Code = code, Index = 0 });
		}

		/// <summary>
		/// 添加同时带有索引值和名称写入的位置
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="code">Code.</param>
		public void AddWrite(UInt16 index, string code) {
			if(null == offsetTree) {
				offsetTree = new Dictionary<int, OffsetPair>();
			}
			offsetTree.Add(writed, new OffsetPair() { Code = code, Index = index });
		}

		/// <summary>
		/// 打开写入器
		/// </summary>
		/// <param name="writer">Writer.</param>
		public void OpenWriter(AWriter writer) {
			this.writer = writer;
		}

		/// <summary>
		/// 打开读取器
		/// </summary>
		/// <param name="path">Path.</param>
		public void OpenRead(string path) {
			this.path = path;
		}

		/// <summary>
		/// Reuses an open reader; otherwise registers with the shared closer and opens the file at
		/// the path given to OpenRead.
		/// </summary>
		private void openReader() {
			if(null != deviceReader) {
				return;
			}
			s_readCloser.Regist(this);
			deviceReader = new DeviceReader(path);
		}

		private void closeReader() {
			deviceReader.Dispose();
			deviceReader = null;
		}

		/// <summary>
		/// 使用索引值获取读取器
		/// </summary>
		/// <returns>The reader.</returns>
		/// <param name="index">Index.</param>
		public AReader GetReader(UInt16 index) {
			// Returns the table's single reader seeked to the record, so a later GetReader on the
			// same table moves it, and the next ReadCloser pass may close it. An unknown index
			// gives null.
			int offset;
			bool hasValid = indexTree.TryGetValue(index, out offset);
			if(!hasValid) {
				return null;
			}
			openReader();
			deviceReader.Seek(offset);
			return deviceReader;
		}

		/// <summary>
		/// 使用编码获取读取器
		/// </summary>
		/// <returns>The reader.</returns>
		/// <param name="code">Code.</param>
		public AReader GetReader(string code) {
			int offset;
			bool hasValid = codeTree.TryGetValue(code, out offset);
			if(!hasValid) {
				return null;
			}
			openReader();
			deviceReader.Seek(offset);
			return deviceReader;
		}

		/// <summary>
		/// 序列化，用输入器的格式写出
		/// </summary>
		/// <param name="writer">Writer.</param>
		public void Serialize(AWriter writer) {
			// Nothing is written when no AddWrite was made.
			if(null == offsetTree) {
				return;
			}
			HashSet<int> indexSet = new HashSet<int>();
			HashSet<string> codeSet = new HashSet<string>();
			// The first pass only checks keys: a repeated code or a repeated nonzero index throws,
			// naming the file when the writer is a DeviceWriter. Index 0 is never checked.
			foreach(var item in offsetTree) {
				string code = item.Value.Code;
				UInt16 index = item.Value.Index;
				if(null != code) {
					if(codeSet.Contains(code)) {
						string pathMsg = "unknown";
						DeviceWriter deviceWriter = writer as DeviceWriter;
						if(null != deviceWriter) {
							pathMsg = "at " + deviceWriter.fileStream.Name;
						}
						throw new Exception("Duplicated code : " + code + " at " + pathMsg);
					}
					codeSet.Add(code);
				}
				if(0 != index) {
					if(indexSet.Contains(index)) {
						string pathMsg = "unknown";
						DeviceWriter deviceWriter = writer as DeviceWriter;
						if(null != deviceWriter) {
							pathMsg = "at " + deviceWriter.fileStream.Name;
						}
						throw new Exception("Duplicated index : " + index + " at " + pathMsg);
					}
					indexSet.Add(index);
				}
			}
			indexSet.Clear();
			codeSet.Clear();
			// Each entry is the int offset, then the code if this table has a code tree, then the
			// index if it has an index tree, in the dictionary's enumeration order; Deserialize
			// reads the same layout.
			foreach(var item in offsetTree) {
				int offset = item.Key;
				string code = item.Value.Code;
				UInt16 index = item.Value.Index;
				writer.Write(offset);
				if(null != codeTree) {
					writer.Write(code);
				}
				if(null != indexTree) {
					writer.Write(index);
				}
			}
		}

		/// <summary>
		/// 反序列化，使用输出器的格式读入
		/// </summary>
		/// <param name="reader">Reader.</param>
		public void Deserialize(AReader reader) {
			int offset;
			string code = string.Empty;
			UInt16 index = 0;
			for(;;) {
				// Reads entries in Serialize's layout until the offset read reports no more data;
				// repeated keys are logged with Debug.LogError instead of throwing.
				bool hasMore = reader.Read(out offset);
				if(!hasMore) {
					break;
				}
				if(null != codeTree) {
					reader.Read(out code);
					if(codeTree.ContainsKey(code)) {
						Debug.LogError("Duplicated code : " + code);
						DeviceReader deviceReader = reader as DeviceReader;
						if(null != deviceReader) {
							Debug.LogError("at " + deviceReader.fileStream.Name);
						}
						continue;
					}
					codeTree.Add(code, offset);
				}
				if(null != indexTree) {
					reader.Read(out index);
					if(indexTree.ContainsKey(index)) {
						Debug.LogError("Duplicated index : " + index);
						DeviceReader deviceReader = reader as DeviceReader;
						if(null != deviceReader) {
							Debug.LogError("at " + deviceReader.fileStream.Name);
						}
						continue;
					}
					indexTree.Add(index, offset);
				}
			}
		}

		#region 输出器方法

		public override UInt32 Write(bool value) {
			UInt32 writed = writer.Write(value);
			// Adds the bytes that the wrapped writer reports, keeping writed equal to the output
			// position that AddWrite records; the other overloads do the same.
			this.writed += (int)writed;
			return writed;
		}

		public override UInt32 Write(byte value) {
			UInt32 writed = writer.Write(value);
			this.writed += (int)writed;
			return writed;
		}

		public override UInt32 Write(Int16 value) {
			UInt32 writed = writer.Write(value);
			this.writed += (int)writed;
			return writed;
		}

		public override UInt32 Write(UInt16 value) {
			UInt32 writed = writer.Write(value);
			this.writed += (int)writed;
			return writed;
		}

		public override UInt32 Write(int value) {
			UInt32 writed = writer.Write(value);
			this.writed += (int)writed;
			return writed;
		}

		public override UInt32 Write(UInt32 value) {
			UInt32 writed = writer.Write(value);
			this.writed += (int)writed;
			return writed;
		}

		public override UInt32 Write(Int64 value) {
			UInt32 writed = writer.Write(value);
			this.writed += (int)writed;
			return writed;
		}

		public override UInt32 Write(UInt64 value) {
			UInt32 writed = writer.Write(value);
			this.writed += (int)writed;
			return writed;
		}

		public override UInt32 Write(string value) {
			UInt32 writed = writer.Write(value);
			this.writed += (int)writed;
			return writed;
		}

		public override UInt32 Write(System.DateTime value) {
			UInt32 writed = writer.Write(value);
			this.writed += (int)writed;
			return writed;
		}

		/// <summary>
		/// Raw byte buffers are refused with Wrong Visit, so only the typed Write overloads can be
		/// used.
		/// </summary>
		public override UInt32 write(byte[] buffer) {
			throw new Exception("Wrong Visit");
		}

		#endregion
	}
}
