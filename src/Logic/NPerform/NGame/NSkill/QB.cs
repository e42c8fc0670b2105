/*
 * Builds and posts servant, riding and reset skill requests, each as an ICommand whose Execute
 * writes its fields into a Writer tagged with a protocol code and posts it on
 * Static.Entity.Channel. Each class has a static Send that constructs the command and executes it
 * immediately. None of them changes local state, and only the two servant commands stamp the
 * packet with Static.Entity.ServerTick.
 */
using Swift.Infra.Network.Packet;

using Logic.NPerform.NGame.NSkill;
using static Logic.NFeature.NProperty.Suit;
using Logic.NFeature.NResult;

namespace Logic.NPerform.NGame.NSkill
{
	// QA_ComebackMir
	public class QA_ComebackMir : ICommand
	{
		private uint servantHandle;
		private ushort skillIndex;
		private int servantMotion;
	
		public QA_ComebackMir(uint servantHandle, ushort skillIndex, int servantMotion)
		{
			this.servantHandle = servantHandle;
			this.skillIndex = skillIndex;
			this.servantMotion = servantMotion;
		}

		public string Description
		{
			get
			{
				return string.Format("Skill.QA_ComebackMir {0} / {1} / {2}", servantHandle, skillIndex, servantMotion);
			}
		}

		/// <summary>
		/// Packet order is tick, skill index, servant handle, motion, which differs from the
		/// constructor's argument order.
		/// </summary>
		public void Execute()
		{
			Writer packet = new Writer(Logic.NProtocol.NCode.Game.Skill.QA_ComebackMir);
			ulong tick = Static.Entity.ServerTick;
			packet.Write(tick);
			packet.Write(skillIndex);
			packet.Write(servantHandle);
			packet.Write(servantMotion);
			Static.Entity.Channel.Post(packet);
		}

		public static void Send(uint servantHandle, ushort skillIndex, int servantMotion)
		{
			QA_ComebackMir control = new QA_ComebackMir(servantHandle, skillIndex, servantMotion);
			control.Execute();
		}
	}

	// QA_Reset
	public class QA_Reset : ICommand
	{
		public QA_Reset()
		{
		}

		public string Description
		{
			get
			{
				return string.Format("Skill.QA_Reset");
			}
		}

		/// <summary>
		/// The packet carries only its protocol code, with no payload.
		/// </summary>
		public void Execute()
		{
			Writer packet = new Writer(Logic.NProtocol.NCode.Game.Skill.QA_Reset);
			Static.Entity.Channel.Post(packet);
		}

		public static void Send()
		{
			QA_Reset control = new QA_Reset();
			control.Execute();
		}
	}

	// QA_RideEnter
	public class QA_RideEnter : ICommand
	{
		private VehicleType vehicleType;
		private int rideType;

		public QA_RideEnter(VehicleType vehicleType)
		{
			this.vehicleType = vehicleType;
			// The enum is cast to int once here, and that int is the whole payload; Description
			// prints the enum name instead.
			this.rideType = (int)vehicleType;
		}

		public string Description
		{
			get
			{
				return string.Format("Skill.QA_RideEnter : {0}", vehicleType);
			}
		}

		public void Execute()
		{
			Writer packet = new Writer(Logic.NProtocol.NCode.Game.Skill.QA_RideEnter);
			packet.Write(rideType);
			Static.Entity.Channel.Post(packet);
		}

		public static void Send(VehicleType vehicleType)
		{
			QA_RideEnter control = new QA_RideEnter(vehicleType);
			control.Execute();
		}
	}

	// QA_RideLeave
	public class QA_RideLeave : ICommand
	{
		public QA_RideLeave()
		{

		}

		public string Description
		{
			get
			{
				return string.Format("Skill.QA_RideLeave");
			}
		}

		/// <summary>
		/// Empty payload, like QA_Reset.
		/// </summary>
		public void Execute()
		{
			Writer packet = new Writer(Logic.NProtocol.NCode.Game.Skill.QA_RideLeave);
			Static.Entity.Channel.Post(packet);
		}

		public static void Send()
		{
			QA_RideLeave control = new QA_RideLeave();
			control.Execute();
		}
	}

	// QA_UseServantSkill
	public class QA_UseServantSkill : ICommand
	{
		private uint servantHandle;
		private int terrainIndex;
		private int terrainOffset;
		private bool direction;
		private ushort skillIndex;
		private Target target;
		private bool bMasterOnUseSkill;
		private bool bUseServantMove;

		public QA_UseServantSkill(uint servantHandle, int terrainIndex, int terrainOffset, 
			bool direction, ushort skillIndex, Target target, 
			bool bMasterOnUseSkill, bool bUseServantMove)
		{
			this.servantHandle = servantHandle;
			this.terrainIndex = terrainIndex;
			this.terrainOffset = terrainOffset;
			this.direction = direction;
			this.skillIndex = skillIndex;
			this.target = target;
			this.bMasterOnUseSkill = bMasterOnUseSkill;
			this.bUseServantMove = bUseServantMove;
		}

		/// <summary>
		/// Description leaves out the two flags and the target.
		/// </summary>
		public string Description
		{
			get
			{
				return string.Format("Skill.QA_UseServantSkill {0} / {1} / {2} / {3} / {4}", 
					servantHandle, terrainIndex, terrainOffset,
					direction, skillIndex);
			}
		}

		/// <summary>
		/// Wire order is tick, terrain index, terrain offset, direction, skill index, servant
		/// handle, the master flag, the move flag, then the serialized target. This is not the
		/// constructor's order, so keep both sides in step when changing it.
		/// </summary>
		public void Execute()
		{
			Writer packet = new Writer(Logic.NProtocol.NCode.Game.Skill.QA_UseServantSkill);
			ulong tick = Static.Entity.ServerTick;
			packet.Write(tick);
			packet.Write(terrainIndex);
			packet.Write(terrainOffset);
			packet.Write(direction);
			packet.Write(skillIndex);
			packet.Write(servantHandle);
			packet.Write(bMasterOnUseSkill);
			packet.Write(bUseServantMove);
			target.Serialize(packet);
			Static.Entity.Channel.Post(packet);
		}

		public static void Send(uint servantHandle, int terrainIndex, int terrainOffset, bool direction, 
			ushort skillIndex, Target target, bool bMasterOnUseSkill, bool bUseServantMove)
		{
			QA_UseServantSkill control = new QA_UseServantSkill(servantHandle, terrainIndex, terrainOffset, 
				direction, skillIndex, target, bMasterOnUseSkill, bUseServantMove);
			control.Execute();
		}
	}
}
