/*
 * Turns serialized movement and action packets for an actor into a queue of wait entries and
 * remembers the latest terrain, base, jump and extra parts. A full update carries a terrain index,
 * three type bytes, and then the base, jump and extra bodies; a partial update carries only one
 * part. Each type byte selects a concrete reader through the private deserialize helpers. The
 * created objects are enqueued in a fixed order for a consumer to take from WaitQueue. LastStock
 * reflects only the parts received so far and can write them out as XML.
 */
namespace Logic.NFeature.NProperty {
	#region Inner Classes

	using System;
	using System.Collections.Generic;
	using System.Xml;
	using Swift.Infra;
	using Swift.Infra.IO;
	using Logic.NFeature.NProperty.NAction;
	using Logic.NFeature.NProperty.NAction.NBase;
	using Logic.NFeature.NProperty.NAction.NJump;
	using Logic.NFeature.NProperty.NAction.NExtra;

	#endregion

	public class Action {
		private TStock lastStock = new TStock();
		/// <summary>
		/// Entries are appended in the order the packets are parsed; this class never dequeues
		/// them.
		/// </summary>
		private Queue<IWait> waitQueue = new Queue<IWait>();
		
		public Action() {
			
		}
		
		public TStock LastStock {
			get { return this.lastStock; }
		}

		public Queue<IWait> WaitQueue {
			get { return this.waitQueue; }
		}

		/// <summary>
		/// Reads a full update the same way as Deserialize and then appends an Enter entry after
		/// it.
		/// </summary>
		public void DeserializeEnter(AReader reader) {
			this.Deserialize(reader);
			//인터페이스 추가
			//생성을 시키고 사용할 수 있는 형태로 만듬.
			waitQueue.Enqueue(
				Enter.Create()
				);
		}
		
		public void Deserialize(AReader reader) {
			const bool BOOL = true;
			bool __brv;
			
			// All four header values come before any body, so the bodies must then be read in
			// base, jump, extra order to match the stream.
			__brv = reader.Read(out ushort terrainIndex);
			__brv = reader.Read(out byte baseType);
			__brv = reader.Read(out byte jumpType);
			__brv = reader.Read(out byte extraType);
			Trace.Assert(BOOL == __brv);

			// The terrain entry needs the base's FromTick, so the base body is parsed before
			// anything is enqueued.
			IBase __base = deserializeBase(baseType, reader); //base 읽고
			IJump jump = deserializeJump(jumpType, reader); //Jump 읽고
			IExtra extra = deserializeExtra(extraType, reader); //extra 읽고

			//원소 추가.
			waitQueue.Enqueue(
				Terrain.Create(terrainIndex, __base.FromTick)
				);
			waitQueue.Enqueue(__base);
			waitQueue.Enqueue(jump);
			waitQueue.Enqueue(extra);

			// Extra type 3 is the skill extra, so a SkillUnlock entry follows it in the queue;
			// DeserializeExtra does the same.
			if (extraType == 3) {
				waitQueue.Enqueue(SkillUnlock.Create());
			}

			lastStock.Terrain.Index = terrainIndex;
			lastStock.Base = __base;
			lastStock.Jump = jump;
			lastStock.Extra = extra;
		}
		
		/// <summary>
		/// A partial update that replaces only the jump part; the terrain, base and extra in
		/// LastStock keep their values.
		/// </summary>
		public void DeserializeJump(AReader reader) {
			const bool BOOL = true;
			bool __brv;

			__brv = reader.Read(out byte jumpType); //jump 타입 읽음.
			Trace.Assert(BOOL == __brv);
			
			IJump jump = deserializeJump(jumpType, reader); //읽어온 타입으로 jump 파싱.
			this.waitQueue.Enqueue(jump); //큐에 읽은 값 대입.

			this.lastStock.Jump = jump; //jump값 대입.
		}
		
		/// <summary>
		/// A partial update with its own terrain index and base; the terrain entry again takes the
		/// base's FromTick and is queued ahead of the base.
		/// </summary>
		public void DeserializeBase(AReader reader) {
			const bool BOOL = true;
			bool __brv;
			
			__brv = reader.Read(out ushort terrainIndex);
			__brv = reader.Read(out byte baseType);
			Trace.Assert(BOOL == __brv);

			IBase __base = deserializeBase(baseType, reader);
			this.waitQueue.Enqueue(Terrain.Create(terrainIndex, __base.FromTick));
			this.waitQueue.Enqueue(__base);

			this.lastStock.Terrain.Index = terrainIndex;
			this.lastStock.Base = __base;
		}
		
		public void DeserializeExtra(AReader reader) {
			const bool BOOL = true;
			bool __brv;

			__brv = reader.Read(out byte extraType);
			Trace.Assert(BOOL == __brv);
			
			IExtra extra = deserializeExtra(extraType, reader);
			
			this.waitQueue.Enqueue(extra);

			this.lastStock.Extra = extra;

			if (extraType == 3) {
				this.waitQueue.Enqueue(SkillUnlock.Create());
			}
		}

		/// <summary>
		/// Values 1 through 8 select a base reader that consumes its body from the reader; any
		/// other value triggers Trace.Fail and returns null without reading.
		/// </summary>
		private static IBase deserializeBase(byte type, AReader reader) {
			switch (type) {
			case 1:
				return Stand.Create(reader);
				
			case 2:
				return MoveDirection.Create(reader);
				
			case 3:
				return MoveTo.Create(reader);
				
			case 4:
				return SkillDistance.Create(reader);

			case 5:
				return KnockBack.Create(reader);

			case 6:
				return Vertical.Create(reader);

			case 7:
				return SkillDirection.Create(reader);

			case 8:
				return None.Create(reader);
			}

			Trace.Fail("Wrong Type : " + type);
			return null;
		}

		/// <summary>
		/// Same scheme for jump bodies, with values 1 through 6.
		/// </summary>
		private static IJump deserializeJump(byte type, AReader reader) {
			switch (type) {
			case 1:
				return Land.Create(reader);
				
			case 2:
				return Rise.Create(reader);
				
			case 3:
				return Fall.Create(reader);
				
			case 4:
				return Fly.Create(reader);
			
			case 5:
				return Climb.Create(reader);

			case 6:
				return Chain.Create(reader);
			}
			
			Trace.Fail("Wrong Type : " + type);
			return null;
		}
		
		/// <summary>
		/// Same scheme for extra bodies, with values 1 through 5; value 3 is the skill extra that
		/// callers follow with a SkillUnlock entry.
		/// </summary>
		private static IExtra deserializeExtra(byte type, AReader reader) {
			switch (type) {
			case 1:
				return Normal.Create(reader);
				
			case 2:
				return Dead.Create(reader);
				
			case 3:
				return NAction.NExtra.Skill.Create(reader);
				
			case 4:
				return Ride.Create(reader);

			case 5:
				return Wings.Create(reader);
			}

			Trace.Fail("Wrong Type : " + type);
			return null;
		}
		
		/// <summary>
		/// Queues an extra SkillUnlock entry outside of packet parsing.
		/// </summary>
		public void ChangeToSkillUnLock(ulong tick) {
			this.waitQueue.Enqueue(
				SkillUnlock.Create()
				);
		}

		#region TStock

		/// <summary>
		/// A snapshot of the latest parts; any part not yet received stays null.
		/// </summary>
		public class TStock {
			private IBase baseStock;
			private IExtra extraStock;
			private IJump jumpStock;
			
			public class TTerrain {
				public ushort Index;            // 맵인덱스
			}

			public TTerrain Terrain = new TTerrain();
			
			public IBase Base {
				get { return this.baseStock; }
				set { this.baseStock = value; }
			}

			public IExtra Extra {
				get { return this.extraStock; }
				set { this.extraStock = value; }
			}

			public IJump Jump {
				get { return this.jumpStock; }
				set { this.jumpStock = value; }
			}

			/// <summary>
			/// Writes the terrain index and the type of each present part first, then each present
			/// part's own XML in base, jump, extra order; absent parts are skipped.
			/// </summary>
			public void Serialize(XmlWriter xmlWriter) {
				using (XmlFormatter serializer = new XmlFormatter(xmlWriter, this)) {
					serializer.Write("TerrainIndex", this.Terrain.Index);
					if (null != this.baseStock) {
						serializer.Write("BaseType", this.baseStock.Type);
					}
					if (null != this.jumpStock) {
						serializer.Write("JumpType", this.jumpStock.Type);
					}
					if (null != this.extraStock) {
						serializer.Write("ExtraType", this.extraStock.Type);
					}
					if (null != this.baseStock) {
						this.baseStock.Serialize(xmlWriter);
					}
					if (null != this.jumpStock) {
						this.jumpStock.Serialize(xmlWriter);
					}
					if (null != this.extraStock) {
						this.extraStock.Serialize(xmlWriter);
					}
				}
			}
		}

		#endregion

		#region TUnbeatableCollide
		/// <summary>
		/// A plain holder for start and end ticks and a flag; nothing in this class sets these
		/// values.
		/// </summary>
		public class TUnbeatableCollide {
			public ulong StartTick { get; set; }
			public ulong EndTick { get; set; }
			public bool Tweenkle { get; set; }
		}
		#endregion

		#region unbeatableCollide

		private TUnbeatableCollide unbeatableCollide = new TUnbeatableCollide();
		public TUnbeatableCollide UnbeatableCollide => unbeatableCollide;

		#endregion
	}
}
