/*
 * Builds and posts client-to-server skill packets. Each command class captures its arguments, and
 * its Execute writes them into a Writer tagged with a protocol code and posts it on
 * Static.Entity.Channel. Most classes also expose static Send helpers that construct the command
 * and run Execute at once. Several Execute methods also change local user state (TargetRef,
 * Skill.Reserve, the quick-slot tree); the Reserve calls reuse the tick they just wrote. The
 * skill-use Send methods look up the skill's table entry first and send nothing when it is
 * missing. Their bool result reports, through Common.GetActivatorMoveTimeLength, whether the
 * skill's first active state has a move time.
 */
using System.Collections.Generic;
using Swift.Infra.Network.Packet;

using Logic.NFeature;
using Logic.NFeature.NAgent;
using Logic.NFeature.NResult;
using Logic.NPerform.NLogic.NChecker;
using Logic.NTable.NFlyweight.NBattle;
using Logic.NTable.NFlyweight.NBattle.NSkill;
using Target = Logic.NFeature.NResult.Target;
using Rule = Logic.NPerform.NLogic.NChecker.Rule;

namespace Logic.NPerform.NGame.NSkill
{
	// 스킬의 타겟을 변경하려 했는지.
	public class CN_ChangeTarget : ICommand
	{
		private ushort skillIndex;
		private Target target;

		public CN_ChangeTarget(ushort skillIndex, Target target)
		{
			this.skillIndex = skillIndex;
			this.target = target;
		}

		/// <summary>
		/// Text label only: skill 12 gives "Skill.CN_ChangeTarget 12".
		/// </summary>
		public string Description
		{
			get
			{
				return string.Format("Skill.CN_ChangeTarget {0}", skillIndex);
			}
		}

		/// <summary>
		/// Payload order is server tick, skill index, then the serialized target. TargetRef is
		/// assigned after Post, so the local reference points at the same Target object that was
		/// just serialized.
		/// </summary>
		public void Execute()
		{
			Writer packet = new Writer(Logic.NProtocol.NCode.Game.Skill.CN_ChangeTarget);
			ulong tick = Static.Entity.ServerTick;
			packet.Write(tick);
			packet.Write(skillIndex);
			target.Serialize(packet);
			Static.Entity.Channel.Post(packet);
		
			Static.Entity.User.Skill.TargetRef = target;
		}

		/// <summary>
		/// Returns true only when the first active state's activator has a nonzero move time, e.g.
		/// a computed move time of 300 gives true. An unknown skill index returns false and sends
		/// nothing, while an empty state list still sends but returns false.
		/// </summary>
		public static bool Send(ushort skillIndex, Target target)
		{
			bool useMoveSkill = false;
			// Constructed before the lookup, but executed only once the table entry is found.
			CN_ChangeTarget control = new CN_ChangeTarget(skillIndex, target);

			Skill.BinaryFlyweight flyweight = Skill.Static.Instance.BinaryContainer.SearchIndex(skillIndex);
			if (flyweight == null)
				return useMoveSkill;

			//기술 사거리 , 이동시간 정확하게 표시하기위해 임시
			foreach (var state in flyweight.Active.State)
			{
				if (Common.GetActivatorMoveTimeLength(state.Activator) != 0)
				{
					useMoveSkill = true;
				}
				// The unconditional break limits the check to the first state, so later states
				// never affect the result.
				break;
			}

			// Runs whenever the lookup succeeded, whatever the move check decided.
			control.Execute();
			return useMoveSkill;
		}
	}

	// 테스트용. 스킬대상을 Bomb 근접 원거리, Missile 원거리 로 맞추기 위해 
	public class CN_ChangeTargetTest : ICommand
	{
		private ushort skillIndex;
		/// <summary>
		/// Rebuilt on every Execute; holds the handles of the agents picked for the target.
		/// </summary>
		private List<uint> targetAgentList;
		public CN_ChangeTargetTest(ushort skillIndex)
		{
			this.skillIndex = skillIndex;
		}

		/// <summary>
		/// Reuses CN_ChangeTarget's label text, so the two read the same in Description output.
		/// </summary>
		public string Description
		{
			get
			{
				return string.Format("Skill.CN_ChangeTarget {0}", skillIndex);
			}
		}

		public void Execute()
		{
			Target target;
			target = new Target();

			targetAgentList = new List<uint>();
			// Takes agents in the container's enumeration order with no filtering, so the target
			// is whichever agents come first.
			foreach ( var agent in Logic.NFeature.NAgent.Static.Container)
			{
				var worldagnet = agent.Value;
				targetAgentList.Add(worldagnet.Handle);

				Target.AgentInfo oAgent = new Target.AgentInfo();
				oAgent.agent = worldagnet;
				target.AgentList.Add(oAgent);

				// The count is checked after each add, so the loop stops at exactly five agents,
				// or fewer if the container holds fewer.
				if (5 <= targetAgentList.Count)
					break;
			}

			// Same wire layout as CN_ChangeTarget.Execute, so the server receives an ordinary
			// target change.
			Writer packet = new Writer(Logic.NProtocol.NCode.Game.Skill.CN_ChangeTarget);
			ulong tick = Static.Entity.ServerTick;
			packet.Write(tick);
			packet.Write(skillIndex);
			target.Serialize(packet);
			Static.Entity.Channel.Post(packet);

			Static.Entity.User.Skill.TargetRef = target;
		}
	}

	public class CN_ChoiceActivator : ICommand
	{
		private ushort skillIndex;
		private bool keyDownLeft;
		private bool keyDownRight;

		public CN_ChoiceActivator(ushort skillIndex, bool keyDownLeft, bool keyDownRight)
		{
			this.skillIndex = skillIndex;
			this.keyDownLeft = keyDownLeft;
			this.keyDownRight = keyDownRight;
		}

		public string Description
		{
			get
			{
				return string.Format("Skill.CN_ChoiceActivator {0}/{1}/{2}", skillIndex, keyDownLeft, keyDownRight);
			}
		}

		/// <summary>
		/// Payload is server tick, skill index, then the left and right key flags in that order; no
		/// local state changes.
		/// </summary>
		public void Execute()
		{
			Writer packet = new Writer(Logic.NProtocol.NCode.Game.Skill.CN_ChoiceActivator);
			ulong tick = Static.Entity.ServerTick;
			packet.Write(tick);
			packet.Write(skillIndex);
			packet.Write(keyDownLeft);
			packet.Write(keyDownRight);
			Static.Entity.Channel.Post(packet);
		}

		public static void Send(ushort skillIndex, bool keyDownLeft, bool keyDownRight)
		{
			CN_ChoiceActivator control = new CN_ChoiceActivator(skillIndex, keyDownLeft, keyDownRight);
			control.Execute();
		}
	}

	// 퀵슬롯의 특정 스킬 아이콘 하나 비우기
	public class CN_ClearQuickSlot : ICommand
	{
		private byte slotIndex;

		public CN_ClearQuickSlot(byte slotIndex)
		{
			this.slotIndex = slotIndex;
		}

		public string Description
		{
			get
			{
				return string.Format("Skill.CQ_ClearQuickSlot : {0}", slotIndex);
			}
		}

		/// <summary>
		/// Packet carries only the slot index, with no tick. The slot is then removed from the
		/// local quick-slot tree right away, unlike CQ_SetQuickSlot, which changes nothing locally.
		/// </summary>
		public void Execute()
		{
			Writer packet = new Writer(Logic.NProtocol.NCode.Game.Skill.CN_ClearQuickSlot);
			packet.Write(slotIndex);
			Static.Entity.Channel.Post(packet);

			Static.Entity.User.QuickSlot.SkillTree.Remove(slotIndex);
		}

		public static void Send(byte slotIndex)
		{
			CN_ClearQuickSlot control = new CN_ClearQuickSlot(slotIndex);
			control.Execute();
		}
	}

	// 퀵슬롯의 특정 스킬 아이콘들 한꺼번에 비우기
	public class CN_ClearQuickSlots : ICommand
	{
		/// <summary>
		/// Holds the caller's list by reference, so edits the caller makes before Execute show up
		/// in the packet.
		/// </summary>
		private List<byte> listSlotIndex;
		
		public CN_ClearQuickSlots(List<byte> slotIndexList)
		{
			listSlotIndex = slotIndexList;
		}

		public string Description
		{
			get
			{
				// For slots [1, 3] this yields "Skill.CN_ClearQuickSlots  / 1 / 3".
				string strSlotIndexList = "Skill.CN_ClearQuickSlots ";
				foreach (var slotIndex in listSlotIndex)
					strSlotIndexList += " / " + slotIndex;

				return strSlotIndexList;
			}
		}

		public void Execute()
		{
			// An empty list returns before any packet is built, so nothing is sent and no local
			// slot is touched. Otherwise the count goes out as a ushort ahead of the byte indices.
			ushort listCount = (ushort)listSlotIndex.Count;
			if (0 == listCount) return;

			Writer packet = new Writer(Logic.NProtocol.NCode.Game.Skill.CN_ClearQuickSlots);
			packet.Write(listCount);
			foreach (var slotIndex in listSlotIndex)
			{
				packet.Write(slotIndex);
				// Each local removal happens while the packet is still being written, before Post.
				Static.Entity.User.QuickSlot.SkillTree.Remove(slotIndex);
			}
			
			Static.Entity.Channel.Post(packet);
		}

		public static void Send(List<byte> slotIndexList)
		{
			CN_ClearQuickSlots control = new CN_ClearQuickSlots(slotIndexList);
			control.Execute();
		}
	}

	// 격발 요청
	public class CN_ReserveAuto : ICommand
	{
		private ushort skillIndex;
		public CN_ReserveAuto(ushort skillIndex)
		{
			this.skillIndex = skillIndex;
		}

		public string Description
		{
			get
			{
				return string.Format("Skill.CN_ReserveAuto {0}", skillIndex);
			}
		}

		/// <summary>
		/// Carries only the skill index, without a server tick.
		/// </summary>
		public void Execute()
		{
			Writer packet = new Writer(Logic.NProtocol.NCode.Game.Skill.CN_ReserveAuto);
			packet.Write(skillIndex);
			Static.Entity.Channel.Post(packet);
		}

		public static void Send(ushort skillIndex)
		{
			CN_ReserveAuto control = new CN_ReserveAuto(skillIndex);
			control.Execute();
		}
	}

	// 선청 동작을 즉시 강제로 모두 실행 하라는 요청
	public class CN_SkipActivator : ICommand
	{
		private ushort skillIndex;

		public CN_SkipActivator(ushort skillIndex)
		{
			this.skillIndex = skillIndex;
		}

		public string Description
		{
			get
			{
				return string.Format("Skill.CN_SkipActivator {0}", skillIndex);
			}
		}

		/// <summary>
		/// Payload is server tick then skill index.
		/// </summary>
		public void Execute()
		{
			Writer packet = new Writer(Logic.NProtocol.NCode.Game.Skill.CN_SkipActivator);
			ulong tick = Static.Entity.ServerTick;
			packet.Write(tick);
			packet.Write(skillIndex);
			Static.Entity.Channel.Post(packet);
		}

		public static void Send(ushort skillIndex)
		{
			// Send first asks the player's SkillAim to create a target and only then posts.
			// Calling Execute directly skips this step.
			NGameObject.NObject.Static.Instance.Field.PC.SkillAim.CreateTarget();

			CN_SkipActivator control = new CN_SkipActivator(skillIndex);
			control.Execute();
		}
	}

	// CN_TotemControl
	public class CN_TotemControl : ICommand
	{
		/// <summary>
		/// Caller-supplied tick, written instead of reading Static.Entity.ServerTick.
		/// </summary>
		private ulong tick;
		private uint totemHandle;
		private bool moveHorizon;
		private bool moveVertical;
		private bool right;
		private bool up;

		public CN_TotemControl(ulong tick, uint totemHandle,
			bool moveHorizon, bool moveVertical, bool right, bool up)
		{
			this.tick = tick;
			this.totemHandle = totemHandle;
			this.moveHorizon = moveHorizon;
			this.moveVertical = moveVertical;
			this.right = right;
			this.up = up;
		}

		public string Description
		{
			get
			{
				return string.Format("Skill.CN_TotemControl {0} / {1} / {2} / {3} / {4} / {5}",
					tick, totemHandle, moveHorizon, moveVertical, right, up);
			}
		}

		/// <summary>
		/// All six fields go out in declaration order: tick, totem handle, then the four flags.
		/// </summary>
		public void Execute()
		{
			Writer packet = new Writer(Logic.NProtocol.NCode.Game.Skill.CN_TotemControl);
			packet.Write(tick);
			packet.Write(totemHandle);
			packet.Write(moveHorizon);
			packet.Write(moveVertical);
			packet.Write(right);
			packet.Write(up);
			Static.Entity.Channel.Post(packet);
		}

		/// <summary>
		/// The helpers encode direction as (moveHorizon, moveVertical, right, up). Stop is all
		/// false, left is (true, false, false, false), right is (true, false, true, false), up is
		/// (false, true, false, true) and down is (false, true, false, false).
		/// </summary>
		public static void SendStop(ulong tick, uint totemHandle)
		{
			CN_TotemControl control = new CN_TotemControl(tick, totemHandle, 
				false, false, false, false);
			control.Execute();
		}

		public static void SendMoveLeft(ulong tick, uint totemHandle)
		{
			CN_TotemControl control = new CN_TotemControl(tick, totemHandle,
				true, false, false, false);
			control.Execute();
		}

		public static void SendMoveRight(ulong tick, uint totemHandle)
		{
			CN_TotemControl control = new CN_TotemControl(tick, totemHandle,
				true, false, true, false);
			control.Execute();
		}

		public static void SendMoveUp(ulong tick, uint totemHandle)
		{
			CN_TotemControl control = new CN_TotemControl(tick, totemHandle,
				false, true, false, true);
			control.Execute();
		}

		public static void SendMoveDown(ulong tick, uint totemHandle)
		{
			CN_TotemControl control = new CN_TotemControl(tick, totemHandle,
				false, true, false, false);
			control.Execute();
		}
	}

	// CN_UseAdvance
	public class CN_UseAdvance : ICommand
	{
		private int x;
		private int y;
		private bool right;
		private ushort skillIndex;
		/// <summary>
		/// Kept so Execute can reserve the skill locally without a second table lookup.
		/// </summary>
		private Skill.BinaryFlyweight flyweight;
		private Target target;

		public CN_UseAdvance(int x, int y, bool right, 
			ushort skillIndex, Skill.BinaryFlyweight flyweight,
			Target target)
		{
			this.x = x;
			this.y = y;
			this.right = right;
			this.skillIndex = skillIndex;
			this.flyweight = flyweight;
			this.target = target;
		}

		public string Description
		{
			get
			{
				return string.Format("Skill.CN_UseAdvance {0} / {1} / {2} / {3}", x, y, right, skillIndex);
			}
		}

		/// <summary>
		/// Writes tick, x, y, the right flag, skill index and target, then posts. It then reserves
		/// the skill locally with the same tick, table entry and target, so the packet and the
		/// local reservation share one timestamp.
		/// </summary>
		public void Execute()
		{
			Writer packet = new Writer(Logic.NProtocol.NCode.Game.Skill.CN_UseAdvance);
			ulong tick = Static.Entity.ServerTick;
			packet.Write(tick);
			packet.Write(x);
			packet.Write(y);
			packet.Write(right);
			packet.Write(skillIndex);
			target.Serialize(packet);
			Static.Entity.Channel.Post(packet);

			Static.Entity.User.Skill.Reserve(tick, flyweight, target);
		}

		/// <summary>
		/// Same flow as CN_ChangeTarget.Send. An unknown skill sends nothing and returns false;
		/// otherwise the packet goes out and the result tells whether the first active state has a
		/// move time.
		/// </summary>
		public static bool Send(int x, int y, bool right, 
			ushort skillIndex, Target target)
		{
			bool useMoveSkill = false;
			var flyweight = Skill.Static.Instance.BinaryContainer.SearchIndex(skillIndex);

			if ( flyweight == null)
				return useMoveSkill;

			//기술 사거리 , 이동시간 정확하게 표시하기위해 임시
			foreach (var state in flyweight.Active.State)
			{
				if (Common.GetActivatorMoveTimeLength(state.Activator) != 0)
				{
					useMoveSkill = true;
				}
				// Only the first state is inspected.
				break;
			}

			CN_UseAdvance control = new CN_UseAdvance(x, y, right, skillIndex, flyweight, target);
			control.Execute();
			return useMoveSkill;
		}
	}

	// 테스트용. 스킬대상을 Bomb 근접 원거리, Missile 원거리 로 맞추기 위해 
	public class CN_UseAdvanceTest : ICommand
	{
		private int x;
		private int y;
		private bool right;
		private ushort skillIndex;
		private List<uint> targetAgentList;
		public CN_UseAdvanceTest(int x, int y, bool right,
			ushort skillIndex)
		{
			this.x = x;
			this.y = y;
			this.right = right;
			this.skillIndex = skillIndex;
		}

		public string Description
		{
			get
			{
				// Shares CN_UseAdvance's label text.
				return string.Format("Skill.CN_UseAdvance {0} / {1} / {2} / {3}", x, y, right, skillIndex);
			}
		}

		public void Execute()
		{
			// Up to five agent handles are gathered first, in container order and unfiltered. This
			// happens even when the skill lookup below then fails.
			targetAgentList = new List<uint>();

			// 텔 때문에 Container에 예전 게 들어있어 num 지정해도 return 에 걸림
			foreach (var agent in Logic.NFeature.NAgent.Static.Container)
			{
				var worldnet = agent.Value;
				targetAgentList.Add(worldnet.Handle);

				if ( 5 <= targetAgentList.Count )
					break;
			}

			// An unknown skill is reported through OnFailure with its index, and nothing is sent
			// or reserved.
			var flyweight = Skill.Static.Instance.BinaryContainer.SearchIndex(skillIndex);
			if (flyweight == null)
			{
				Logic.NEvent.Static.Base.OnFailure("CN_UseAdvanceTest flyweight null " + skillIndex);
				return;
			}
			
			
			Target target = new Target();

			Writer packet = new Writer(Logic.NProtocol.NCode.Game.Skill.CN_UseAdvance);
			ulong tick = Static.Entity.ServerTick;
			packet.Write(tick);
			packet.Write(x);
			packet.Write(y);
			packet.Write(right);
			packet.Write(skillIndex);
			
			byte targetcount = 0;
			packet.Write(targetcount);

			foreach (var hAgent in targetAgentList)
			{
				Target.AgentInfo infoAgent = new Target.AgentInfo();
				// The user's own handle resolves to the user object; any other handle is looked up
				// in the agent container to fill the local target.
				if (Static.Entity.User.Handle == hAgent)
				{
					infoAgent.agent = Static.Entity.User as IAgent;
				}
				else
				{
					infoAgent.agent = Logic.NFeature.NAgent.Static.Container.Search(hAgent);
				}
				
				target.AgentList.Add(infoAgent);

				packet.Write(hAgent);
			}

			Static.Entity.Channel.Post(packet);

			// The locally built target is what gets reserved, along with the tick written above.
			Static.Entity.User.Skill.Reserve(tick, flyweight, target);
		}
	}

	// CN_UseBase
	public class CN_UseBase : ICommand
	{
		private int x;
		private int y;
		private bool right;
		private ushort skillIndex;
		private Skill.BinaryFlyweight flyweight;
		private Target target;

		public CN_UseBase(int x, int y, bool right, 
			ushort skillIndex, Skill.BinaryFlyweight flyweight,
			Target target)
		{
			this.x = x;
			this.y = y;
			this.right = right;
			this.skillIndex = skillIndex;
			this.flyweight = flyweight;
			this.target = target;
		}

		public string Description
		{
			get
			{
				return string.Format("Skill.CN_UseBase {0} / {1} / {2} / {3}", x, y, right, skillIndex);
			}
		}

		/// <summary>
		/// Same layout and local reservation as CN_UseAdvance.Execute, differing only in the
		/// protocol code.
		/// </summary>
		public void Execute()
		{
			Writer packet = new Writer(Logic.NProtocol.NCode.Game.Skill.CN_UseBase);
			ulong tick = Static.Entity.ServerTick;
			packet.Write(tick);
			packet.Write(x);
			packet.Write(y);
			packet.Write(right);
			packet.Write(skillIndex);
			target.Serialize(packet);
			Static.Entity.Channel.Post(packet);

			Static.Entity.User.Skill.Reserve(tick, flyweight, target);
		}

		/// <summary>
		/// Same lookup, first-state move check and early return as CN_UseAdvance.Send.
		/// </summary>
		public static bool Send(int x, int y, bool right, 
			ushort skillIndex, Target target)
		{
			bool useMoveSkill = false;

			var flyweight = Skill.Static.Instance.BinaryContainer.SearchIndex(skillIndex);
			if (flyweight == null)
				return useMoveSkill;

			//기술 사거리 , 이동시간 정확하게 표시하기위해 임시
			foreach (var state in flyweight.Active.State)
			{
				if (Common.GetActivatorMoveTimeLength(state.Activator) != 0)
				{
					useMoveSkill = true;
				}
				break;
			}

			CN_UseBase control = new CN_UseBase(x, y, right, skillIndex, flyweight, target);
			control.Execute();
			return useMoveSkill;
		}
	}

	// 테스트용. 스킬대상을 Bomb 근접 원거리, Missile 원거리 로 맞추기 위해 
	public class CN_UseBaseTest : ICommand
	{
		private int x;
		private int y;
		private bool right;
		private ushort skillIndex;
		private List<uint> targetAgentList;
		public CN_UseBaseTest(int x, int y, bool right,
			ushort skillIndex)
		{
			this.x = x;
			this.y = y;
			this.right = right;
			this.skillIndex = skillIndex;
		}

		public string Description
		{
			get
			{
				// Shares CN_UseBase's label text.
				return string.Format("Skill.CN_UseBase {0} / {1} / {2} / {3}", x, y, right, skillIndex);
			}
		}

		public void Execute()
		{
			targetAgentList = new List<uint>();
			foreach (var agent in Logic.NFeature.NAgent.Static.Container)
			{
				var worldnet = agent.Value;
				// Only agents that Rule.IsEnemy reports as enemies of the user are kept. The count
				// check still runs for every agent, so the loop ends once five enemies are found.
				if(Rule.IsEnemy(Static.Entity.User, worldnet) == true)
					targetAgentList.Add(worldnet.Handle);

				if (5 <= targetAgentList.Count)
					break;
			}

			// Failure handling matches CN_UseAdvanceTest: report, then return before anything is
			// sent or reserved.
			var flyweight = Skill.Static.Instance.BinaryContainer.SearchIndex(skillIndex);
			if (flyweight == null)
			{
				Logic.NEvent.Static.Base.OnFailure("CN_UseBaseTest flyweight null " + skillIndex);
				return;
			}

			Target target;
			target = new Target();

			Writer packet = new Writer(Logic.NProtocol.NCode.Game.Skill.CN_UseBase);
			ulong tick = Static.Entity.ServerTick;
			packet.Write(tick);
			packet.Write(x);
			packet.Write(y);
			packet.Write(right);
			packet.Write(skillIndex);
			
			byte targetcount = 0;
			packet.Write(targetcount);

			foreach (var hAgent in targetAgentList)
			{
				Target.AgentInfo infoAgent = new Target.AgentInfo();
				if (Static.Entity.User.Handle == hAgent)
				{
					infoAgent.agent = Static.Entity.User as IAgent;
				}
				else
				{
					infoAgent.agent = Logic.NFeature.NAgent.Static.Container.Search(hAgent);
				}
				target.AgentList.Add(infoAgent);

				packet.Write(hAgent);
			}

			Static.Entity.Channel.Post(packet);

			Static.Entity.User.Skill.Reserve(tick, flyweight, target);
		}
	}

	// CN_UseImmortal
	public class CN_UseImmortal : ICommand
	{
		private int x;
		private int y;
		private bool right;
		private ushort skillIndex;
		private Skill.BinaryFlyweight flyweight;
		private Target target;

		public CN_UseImmortal(int x, int y, bool right, 
			ushort skillIndex, Skill.BinaryFlyweight flyweight,
			Target target)
		{
			this.x = x;
			this.y = y;
			this.right = right;
			this.skillIndex = skillIndex;
			this.flyweight = flyweight;
			this.target = target;
		}

		public string Description
		{
			get
			{
				return string.Format("Skill.CN_UseImmortal {0} / {1} / {2} / {3}", x, y, right, skillIndex);
			}
		}

		/// <summary>
		/// Same layout and local reservation as CN_UseBase.Execute, tagged with the CN_UseImmortal
		/// code.
		/// </summary>
		public void Execute()
		{
			Writer packet = new Writer(Logic.NProtocol.NCode.Game.Skill.CN_UseImmortal);
			ulong tick = Static.Entity.ServerTick;
			packet.Write(tick);
			packet.Write(x);
			packet.Write(y);
			packet.Write(right);
			packet.Write(skillIndex);
			target.Serialize(packet);
			Static.Entity.Channel.Post(packet);

			Static.Entity.User.Skill.Reserve(tick, flyweight, target);
		}

		/// <summary>
		/// Same lookup, move check and early return as the other skill-use Send methods.
		/// </summary>
		public static bool Send(int x, int y, bool right, 
			ushort skillIndex, Target target)
		{
			bool useMoveSkill = false;

			var flyweight = Skill.Static.Instance.BinaryContainer.SearchIndex(skillIndex);
			if (flyweight == null)
				return useMoveSkill;

			//기술 사거리 , 이동시간 정확하게 표시하기위해 임시
			foreach (var state in flyweight.Active.State)
			{
				if (Common.GetActivatorMoveTimeLength(state.Activator) != 0)
				{
					useMoveSkill = true;
				}
				break;
			}

			CN_UseImmortal control = new CN_UseImmortal(x, y, right, skillIndex, flyweight, target);
			control.Execute();
			return useMoveSkill;
		}
	}

	// 스킬을 배웁니다
	public class CQ_Buy : ICommand
	{
		private ushort skillIndex;

		public CQ_Buy(ushort skillIndex)
		{
			this.skillIndex = skillIndex;
		}

		public string Description
		{
			get
			{
				return string.Format("Skill.CQ_Buy {0}", skillIndex);
			}
		}

		/// <summary>
		/// Sends only the skill index; no local state is changed here.
		/// </summary>
		public void Execute()
		{
			Writer packet = new Writer(Logic.NProtocol.NCode.Game.Skill.CQ_Buy);
			packet.Write(skillIndex);
			Static.Entity.Channel.Post(packet);
		}

		public static void Send(ushort skillIndex)
		{
			CQ_Buy control = new CQ_Buy(skillIndex);
			control.Execute();
		}
	}

	// 올려두는 커맨드는 모두 CQ_ 로 시작
	// 퀵슬롯에 스킬을 등록합니다.
	public class CQ_SetQuickSlot : ICommand
	{
		private byte slotIndex;
		private ushort skillIndex;

		public CQ_SetQuickSlot(byte slotIndex, ushort skillIndex)
		{
			this.slotIndex = slotIndex;
			this.skillIndex = skillIndex;
		}

		public string Description
		{
			get
			{
				return string.Format("Skill.CQ_SetQuickSlot : {0} / {1}", slotIndex, skillIndex);
			}
		}

		/// <summary>
		/// Slot index then skill index. Unlike CN_ClearQuickSlot, this leaves the local quick-slot
		/// tree untouched.
		/// </summary>
		public void Execute()
		{
			Writer packet = new Writer(Logic.NProtocol.NCode.Game.Skill.CQ_SetQuickSlot);
			packet.Write(slotIndex);
			packet.Write(skillIndex);
			Static.Entity.Channel.Post(packet);
		}

		public static void Send(byte slotIndex, ushort skillIndex)
		{
			CQ_SetQuickSlot control = new CQ_SetQuickSlot(slotIndex, skillIndex);
			control.Execute();
		}
	}
}
