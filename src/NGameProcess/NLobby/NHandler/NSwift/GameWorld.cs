using System;
using System.Collections.Generic;
using Logic.NEvent;
using Logic.NFeature;
using Logic.NFeature.NProperty;
using Logic.NTable.NFlyweight.NWorld;
using World = Logic.NTable.NFlyweight.NWorld.World;

namespace NGameProcess.NLobby.NHandler.NSwift
{
	#region GameWorld class

	/// <summary>
	/// Game event handler
	/// </summary>
	class GameWorld : IGameWorld
	{
		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public GameWorld()
		{
		}
		#endregion

		#region IGameWorld member

		/// <summary>
		/// 월드 동기화 이벤트
		/// </summary>
		public void OnSync()
		{
		}

		/// <summary>
		/// 월드에 Agent 가 진입했을 때 이벤트
		/// </summary>
		/// <param name="agent">Agent</param>
		public void OnEnter(IAgent agent)
		{
		}

		/// <summary>
		/// 월드에 Agent 가 탈퇴했을 때 이벤트
		/// </summary>
		/// <param name="agent">Agent</param>
		public void OnLeave(IAgent agent)
		{
		}

		/// <summary>
		/// Action 완료했을 때 이벤트
		/// </summary>
		public void OnAction()
		{
		}

		/// <summary>
		/// Action 완료했을 때 이벤트
		/// </summary>
		/// <param name="agent">Action 을 취한 Agent</param>
		public void OnAction(IAgent agent)
		{
		}

		/// <summary>
		/// 액션 결과 이벤트
		/// </summary>
		/// <param name="action">액션</param>
		/// <param name="tick">사용한 틱</param>
		/// <param name="currentTerrainIndex">현재 터레인 인덱스</param>
		/// <param name="currentPositionX">현재 X 좌표</param>
		/// <param name="currentPositionY">현재 Y 좌표</param>
		public void OnActionDebug(Logic.NFeature.NProperty.Action action, UInt64 tick, ushort currentTerrainIndex, int currentPositionX, int currentPositionY)
		{
		}

		/// <summary>
		/// 액션 결과 이벤트
		/// </summary>
		/// <param name="agent">속성을 갱신한 대상</param>
		/// <param name="action">액션</param>
		/// <param name="tick">사용한 틱</param>
		/// <param name="currentTerrainIndex">현재 터레인 인덱스</param>
		/// <param name="currentPositionX">현재 X 좌표</param>
		/// <param name="currentPositionY">현재 Y 좌표</param>
		public void OnActionDebug(IAgent agent, Logic.NFeature.NProperty.Action action, UInt64 tick, ushort currentTerrainIndex, int currentPositionX, int currentPositionY)
		{
		}

		/// <summary>
		/// 월드 재시작 이벤트
		/// </summary>
		public void OnRevive()
		{
		}

		/// <summary>
		/// 월드 리스폰 이벤트
		/// </summary>
		/// <param name="place">리스폰할 위치</param>
		public void OnRespawn(Place.Flyweight place)
		{
		}

		/// <summary>
		/// 월드 워프 이벤트
		/// </summary>
		/// <param name="place">워프한 위치</param>
		public void OnWarp(Place.Flyweight place)
		{
		}

		/// <summary>
		/// 변신 이벤트
		/// </summary>
		public void OnChangeShape(IAgent agent)
		{
		}

		/// <summary>
		/// 상태 이상 이벤트
		/// </summary>
		public void OnChangeStatus(IAgent agent)
		{
		}

		/// <summary>
		/// 아이템 획득 이벤트
		/// </summary>
		public void OnPickStuff(IAgent agent)
		{
		}

		/// <summary>
		/// 아이템 퀵슬롯 변경 이벤트
		/// </summary>
		/// <param name="slotIndex">슬롯 인덱스</param>
		/// <param name="itemFlyweight">아이템</param>
		public void OnChangeItemQuickSlot(byte slotIndex, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
		{
		}

		/// <summary>
		/// 순간 이동 조각 사용 이벤트
		/// </summary>
		public void OnTransfer()
		{
		}

		/// <summary>
		/// 대상 기준 친구 요청 이벤트
		/// </summary>
		/// <param name="agent">대상</param>
		public void OnRequestFriend(IAgent agent, UInt64 charNo)
		{
		}

		/// <summary>
		/// 친구 추가 이벤트
		/// </summary>
		/// <param name="friendName">친구 이름</param>
		/// <param name="isRequester">요청자 여부</param>
		public void OnAddFriend(String friendName, Boolean isRequester)
		{
		}

		/// <summary>
		/// 탈 때 이벤트
		/// </summary>
		/// <param name="agent">탈 Agent</param>
		/// <param name="itemFlyweight">탈 아이템</param>
		public void OnRideEnter(IAgent agent, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
		{
		}

		/// <summary>
		/// 내릴 때 이벤트
		/// </summary>
		/// <param name="agent">내릴 Agent</param>
		public void OnRideLeave(IAgent agent)
		{
		}

		/// <summary>
		/// 월드 이동 시작 이벤트
		/// </summary>
		/// <param name="fromWorld">출발 월드</param>
		/// <param name="toWorld">도착 월드</param>
		public void OnStartNavigateWorld(World.BinaryFlyweight fromWorld, World.BinaryFlyweight toWorld)
		{
		}

		/// <summary>
		/// 월드 이동 끝 이벤트
		/// </summary>
		/// <param name="arrive">도착 여부</param>
		/// <param name="worldIndex">마지막 월드 인덱스</param>
		/// <param name="terrainIndex">마지막 터레인 인덱스</param>
		/// <param name="terrainOffset">마지막 터레인 오프셋</param>
		public void OnFinishNavigateWorld(Boolean arrive, UInt16 worldIndex, UInt16 terrainIndex, Int32 terrainOffset)
		{
		}

		/// <summary>
		/// 광역몬스터 전투 시작 이벤트
		/// </summary>
		/// <param name="agent">솔로워</param>
		public void OnBroadcastAggro(IAgent agent)
		{
		}

		/// <summary>
		/// 광역몬스터 전투 종료 이벤트
		/// </summary>
		public void OnMultiBossGaugeOff()
		{
		}

		/// <summary>
		/// 광역몬스터 전투 시작 이벤트
		/// </summary>
		/// <param name="maxHP">최대 HP수치</param>
		/// <param name="maxHPCount">HP 개수</param>
		/// <param name="hpRatioList">각 HP의 수치퍼센트</param>
		/// <param name="hpIconList">각 HP icon</param>
		/// <param name="monsterHandleList">각 HP의 monsterHandle</param>
		public void OnMultiBossGaugeOn(string portraitIcon, UInt64 maxHP, int maxHPCount, List<int> hpRatioList, List<string> hpIconList, List<uint> monsterHandleList)
		{
		}

		/// <summary>
		/// 하이퍼 몬스터 전투 종료 이벤트
		/// </summary>
		public void OnSumHPGaugeOff()
		{

		}

		/// <summary>
		/// 하이퍼 몬스터 전투 시작 이벤트
		/// </summary>
		/// <param name="maxHP">최대 HP수치</param>
		/// <param name="maxHPCount">HP 개수</param>
		/// <param name="hpRatioList">각 HP의 수치퍼센트</param>
		/// <param name="hpIconList">각 HP icon</param>
		/// <param name="dummyIndexTree">각 HP의 KEY값</param>
		public void OnSumHPGaugeOn(string portraitIcon, UInt64 maxHP, int maxHPCount, List<int> hpRatioList, List<string> hpIconList, Dictionary<UInt16, Int64> dummyIndexTree)
		{
		}

		/// <summary>
		/// FX 더미 활성화 이벤트
		/// </summary>
		/// <param name="agent">활성화 하려는 더미를 가진 FXAgent</param>
		public void OnFXInDummy(IAgent agent)
		{
		}

		/// <summary>
		/// FX 생성 이벤트(위치 지정)
		/// </summary>
		/// <param name="fxIndex">FX Index </param>
		/// <param name="placeIndex">Place Index</param>
		/// <param name="lookDirection">바라보는 방향(적의 꽁무니..)</param>
		/// <param name="positionZ">Z 좌표</param>
		public void OnFXPlace(Int32 fxIndex, Int32 placeIndex, Boolean lookDirection, Int32 positionZ)
		{
		}

		/// <summary>
		/// FX 생성 이벤트(임의의 좌표)
		/// </summary>
		/// <param name="fxIndex"> FX Index </param>
		/// <param name="x">x 좌표</param>
		/// <param name="y">y 좌표</param>
		public void OnFXPosition(Int32 fxIndex, Int32 x, Int32 y, Boolean lookDirection, Int32 positionZ)
		{
		}

		/// <summary>
		/// 피버버프를 충전 못할때 인터넷 통신을 통한 구입 이벤트
		/// </summary>
		public void OnBuyFeverBuff(FeverBuff.Data data)
		{	
		}

		/// <summary>
		/// 피버버프 사용하기 이벤트
		/// </summary>
		public void OnUseFeverBuff()
		{
		}

		/// <summary>
		/// 피버버프 포인트 충전 이벤트
		/// </summary>
		public void OnChangeFeverBuffPoint()
		{
		}
		#endregion

		#region ISynchronous member

		/// <summary>
		/// 월드 준비 완료를 알리는 이벤트 핸들러
		/// </summary>
		public void OnWorldReady()
		{
		}

		/// <summary>
		/// 미르를 회수시킨다
		/// </summary>
		public void OnComebackMir(UInt64 tick, IAgent masterAgent, IAgent servantAgent)
		{
		}

		/// <summary>
		/// 미르를 초기화한다
		/// </summary>
		public void OnResetMir(UInt64 tick, IAgent masterAgent, IAgent servantAgent)
		{
		}

		/// <summary>
		/// 미르의 기본 모션을 변경한다
		/// </summary>
		public void OnChangeBaseServantMotion(UInt64 tick, IAgent masterAgent, IAgent servantAgent, UInt16 motionIndex)
		{
		}

		#endregion
	}
	#endregion

}
