/*
 * Decodes a debug description of a wave shot for the local user into a Data object and passes it
 * to the debug event. Packets for any other handle are dropped right after the handle is read. The
 * packet holds the origin point and three direction flags first. Then comes a 32-bit wave count,
 * followed by that many Wave records of eight fields each, read in declaration order. Every read
 * is asserted on its own.
 */
using System;
using System.Collections.Generic;

namespace Logic.NProtocol.NState.NRun.NResult
{
	public class SN_DebugWaveShot : IPacket
	{
		public UInt32 Code{ get{ return Logic.NProtocol.NCode.Game.Result.SN_DebugWaveShot; } }
		
		/// <summary>
		/// One wave segment as sent: a rectangle width with up and down heights, a tick, and
		/// from/to values for distance and time length.
		/// </summary>
		public class Wave
		{
			public Int32 rectWidth;
			public Int32 rectUpHeight;
			public Int32 rectDownHeight;
			public UInt64 tick;
			public Int32 fromDistance;
			public Int32 toDistance;
			public Int32 fromTimeLength;
			public Int32 toTimeLength;
		}
		
		/// <summary>
		/// Holds the origin coordinates, the direction flags and the waves in arrival order; each
		/// Data owns its own waveList.
		/// </summary>
		public class Data
		{
			public Int32 fromX;
			public Int32 fromY;
			public Boolean direction;
			public Boolean vertical;
			public Boolean verticalUp;
			
			public List<Wave> waveList = new List<Wave>();
		}
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			UInt32 handle;
			Boolean readable = reader.Read(out handle);
			Swift.Infra.Trace.Assert( readable );
			// Returning here means no Data is built and no event is raised for other handles.
			if(Logic.Static.Entity.User.Handle != handle) return;
			
			Int32 fromX;
			Int32 fromY;
			Boolean direction;
			Boolean vertical;
			Boolean verticalUp;
			
			readable = reader.Read(out fromX);
			Swift.Infra.Trace.Assert( readable );
			
			readable = reader.Read(out fromY);
			Swift.Infra.Trace.Assert( readable );
			
			readable = reader.Read(out direction);
			Swift.Infra.Trace.Assert( readable );
			
			readable = reader.Read(out vertical);
			Swift.Infra.Trace.Assert( readable );
			
			readable = reader.Read(out verticalUp);
			Swift.Infra.Trace.Assert( readable );
			
			Data information = new Data();
			information.fromX = fromX;
			information.fromY = fromY;
			information.direction = direction;
			information.vertical = vertical;
			information.verticalUp = verticalUp;
			
			Int32 waveCount;
			readable = reader.Read(out waveCount);
			Swift.Infra.Trace.Assert( readable );
			// A count of zero or below leaves waveList empty, because the loop body never runs.
			for(Int32 loopEx = 0; loopEx < waveCount; ++loopEx) {
				Int32 rectWidth;
				Int32 rectUpHeight;
				Int32 rectDownHeight;
				UInt64 tick;
				Int32 fromDistance;
				Int32 toDistance;
				Int32 fromTimeLength;
				Int32 toTimeLength;
				
				readable = reader.Read(out rectWidth);
				Swift.Infra.Trace.Assert( readable );
				
				readable = reader.Read(out rectUpHeight);
				Swift.Infra.Trace.Assert( readable );
				
				readable = reader.Read(out rectDownHeight);
				Swift.Infra.Trace.Assert( readable );
				
				readable = reader.Read(out tick);
				Swift.Infra.Trace.Assert( readable );
				
				readable = reader.Read(out fromDistance);
				Swift.Infra.Trace.Assert( readable );
				
				readable = reader.Read(out toDistance);
				Swift.Infra.Trace.Assert( readable );
				
				readable = reader.Read(out fromTimeLength);
				Swift.Infra.Trace.Assert( readable );
				
				readable = reader.Read(out toTimeLength);
				Swift.Infra.Trace.Assert( readable );
				
				Wave tree = new Wave();
				tree.rectWidth = rectWidth;
				tree.rectUpHeight = rectUpHeight;
				tree.rectDownHeight = rectDownHeight;
				tree.tick = tick;
				tree.fromDistance = fromDistance;
				tree.toDistance = toDistance;
				tree.fromTimeLength = fromTimeLength;
				tree.toTimeLength = toTimeLength;
				information.waveList.Add(tree);
			}
			
			// The event receives the finished Data after every wave has been read.
			Logic.NEvent.Static.GameResult.OnDebugWaveShot(information);
		}
	}
}
