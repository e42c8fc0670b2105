using System;
using Logic.NEvent;
using Logic.NFeature;
using Logic.NProtocol;
using Logic.NTable.NFlyweight.NBattle.NSkill;
namespace NGameProcess.NLobby.NHandler.NSwift
{

	#region GameSkill class

	/// <summary>
	/// Game skill event handler
	/// </summary>
	class GameSkill : IGameSkill
	{
		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public GameSkill()
		{
		}
		#endregion

		#region IGameSkill member
		/// <summary>
		/// 스킬 사용 노티 이벤트
		/// </summary>
		/// <param name="agent">NSkill을 사용하는 대상</param>
		/// <param name="skillIndex">사용 스킬</param>
		public void OnUseSkill(IAgent agent, ushort skillIndex)
		{
		}

		/// <summary>
		/// 퀵슬롯 변경 이벤트
		/// </summary>
		/// <param name="slotIndex">슬롯 인덱스</param>
		/// <param name="skillFlyweight">스킬</param>
		public void OnChangeQuickSlot(byte slotIndex, Skill.BinaryFlyweight skillFlyweight)
		{
		}

		/// <summary>
		/// 스킬 획득 이벤트
		/// </summary>
		/// <param name="current">획득한 최신 스킬</param>
		public void OnBuy(Skill.BinaryFlyweight current)
		{
		}

		/// <summary>
		/// 스킬 레벨업 이벤트
		/// </summary>
		/// <param name="prev">레벨업전 스킬</param>
		/// <param name="current">레벨업된 스킬</param>
		public void OnUpgrade(Skill.BinaryFlyweight prev, Skill.BinaryFlyweight current)
		{
		}

		/// <summary>
		/// 스킬 사용 실패 이벤트
		/// </summary>
		/// <param name="skillIndex">실패한 스킬 인덱스</param>
		/// <param name="ack">실패한 이유</param>
		public void OnUseSkillFail(ushort skillIndex, Code.Ack ack)
		{
		}

		/// <summary>
		/// 스킬 리셋 이벤트
		/// </summary>
		public void OnReset()
		{
		}

		/// <summary>
		/// 평타스킬 무적 사용 이벤트
		/// </summary>
		/// <param name="skillFlyweight">무적 스킬</param>
		/// <param name="terrainIndex">무적 터레인 인덱스</param>
		/// <param name="terrainOffset">무적 위치</param>
		/// <param name="direction">방향</param>
		/// <param name="immortalEndTick">무적 종료 시간</param>
		public void OnUseImmortal(Skill.BinaryFlyweight skillFlyweight, ushort terrainIndex, int terrainOffset, bool direction, UInt64 immortalEndTick)
		{
		}

		/// <summary>
		/// Laser류 스킬 준비 이벤트
		/// </summary>
		/// <param name="agent">준비한 Agent</param>
		/// <param name="tick">준비 시간</param>
		/// <param name="skillIndex">준비 스킬</param>
		/// <param name="angle">방향 각도</param>
		public void OnAim(IAgent agent, UInt64 tick, ushort skillIndex, Int32 angle)
		{
		}

		/// <summary>
		/// 미르 회수 이벤트
		/// </summary>
		/// <param name="masterAgent">미르 주인</param>
		/// <param name="servantAgent">미르</param>
		public void OnComebackMir(IAgent masterAgent, IAgent servantAgent)
		{
		}
		#endregion
	}
	#endregion

}
