using System;
using System.Collections.Generic;
using Logic.NConfig;
using Logic.NEvent;
using Logic.NFeature;
using Logic.NFeature.NProperty;
using static Logic.NFeature.NProperty.Setup;
using Logic.NTable.NFlyweight.NStatic;

namespace NGameProcess.NLobby.NHandler.NSwift
{
	#region GameUser

	/// <summary>
	/// Game user event handler
	/// </summary>
	internal class GameUser : IGameUser
	{
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public GameUser()
		{
		}

		#endregion

		#region IGameUser member

		/// <summary>
		/// 처음 launch 시 조작 기능 활성화 이벤트
		/// </summary>
		public void OnEnableControl(bool enable)
		{
		}

		/// <summary>
		/// 대상 기준 조작 기능 활성화 이벤트
		/// </summary>
		/// <param name="agent">활성 대상</param>
		public void OnEnableControl(IAgent agent, bool enable, bool restore)
		{
		}

		/// <summary>
		/// 채널 목록 리프레쉬 이벤트
		/// </summary>
		/// <param name="group">채널 목록</param>
		public void OnRefreshChannelList(GameServer.Group group)
		{
		}

		/// <summary>
		/// 위치 목록 받기 이벤트
		/// </summary>
		/// <param name="listLocation">위치 목록</param>
		public void OnReadLocation(List<LocationView> listLocation)
		{
		}

		/// <summary>
		/// 채널 방치 이벤트
		/// </summary>
		public void OnChannelAway()
		{
		}

		/// <summary>
		/// 채팅 이벤트
		/// </summary>
		/// <param name="agent">간판주인</param>
		/// <param name="message">메세지</param>
		public void ReceiveChatMessage(IAgent agent, UInt64 agentCharNo, String message)
		{
		}

		/// <summary>
		/// 파티 채팅 수신
		/// </summary>
		/// <param name="charNo">송신자 캐릭터 넘버</param>
		/// <param name="agentHandle">송신자 Agent Handle</param>
		/// <param name="name">송신자 이름</param>
		/// <param name="message">채팅 메세지 내용</param>
		public void ReceiveChatPartyMessage(UInt64 charNo, UInt32 agentHandle, String name, String message)
		{
		}

		/// <summary>
		/// 귓속말 메시지 수신
		/// </summary>
		public void ReceiveChatWhisperMessage(UInt64 senderCharNo, String senderName, String message, String recvCharName)
		{
		}

		/// <summary>
		/// 길드 채팅
		/// </summary>
		public void ReceiveChatGuildMessage(UInt64 senderCharNo, String senderName, String message)
		{
		}

		/// <summary>
		/// 메가폰 메세지 수신
		/// </summary>
		/// <param name="agent">간판주인</param>
		/// <param name="agentCharNo">송신자 캐릭터 넘버</param>
		/// <param name="charName"> 캐릭터 </param>
		/// <param name="message">수신한 메세지</param>
		public void ReceiveMegaphoneNomalMessage(IAgent agent, UInt64 agentCharNo, String charName, String message, int itemIndex)
		{
		}

		/// <summary>
		/// 하이채널 메가폰 메세지 수신
		/// </summary>
		/// <param name="agent">간판주인</param>
		/// <param name="agentCharNo">송신자 캐릭터 넘버</param>
		/// <param name="message">수신한 메세지</param>
		public void ReceiveMegaphoneHightMessage(IAgent agent, UInt64 agentCharNo, String charName, String message, int itemIndex, UInt16 channelIndex)
		{
		}

		/// <summary>
		/// 여러줄 메가폰 메세지 수신
		/// </summary>
		/// <param name="agent">간판주인</param>
		/// <param name="agentCharNo">송신자 캐릭터 넘버</param>
		/// <param name="messageList">수신한 메세지 List</param>
		public void ReceiveMegaphoneMultiLineMessage(IAgent agent, UInt64 agentCharNo, String charName, List<String> messageList, int itemIndex)
		{
		}

		/// <summary>
		/// 여러줄 메가폰 메세지 수신
		/// </summary>
		/// <param name="agent">간판주인</param>
		/// <param name="messageList">수신한 메세지 List</param>
		public void ReceiveMegaphoneMessage(IAgent agent, UInt64 agentCharNo, String charName, List<String> messageList, int itemIndex)
		{
		}

		/// <summary>
		/// 일반 메가폰 메세지 수신
		/// </summary>
		public void ReceiveMegaphoneNomalMessage(UInt64 agentCharNo, String charName, String message, int itemIndex)
		{
		}

		/// <summary>
		/// 하이채널 메가폰 메세지 수신
		/// </summary>
		public void ReceiveMegaphoneHightMessage(UInt64 agentCharNo, String charName, String message, int itemIndex, UInt16 channelIndex)
		{
		}

		/// <summary>
		/// 황금사과 공지 수신
		/// </summary>
		public void OnGoldAppleNoitce(String languageCode, String charName, int itemIndex, Boolean isDelay)
		{
		}

		/// <summary>
		/// 여러줄 메가폰 메세지 수신
		/// </summary>
		public void ReceiveMegaphoneMultiLineMessage(UInt64 agentCharNo, String charName, List<String> messageList, int itemIndex)
		{
		}

		/// <summary>
		/// 일반 메가폰 메세지 수신
		/// </summary>
		public void ReceiveMegaphoneMessage(UInt64 agentCharNo, String charName, List<String> messageList, int itemIndex)
		{
		}

		/// <summary>
		/// 아이템링크 메가폰 메세지 수신
		/// </summary>
		public void ReceiveMegaphoneItemMessage(IAgent agent, UInt64 agentCharNo, String charName, String message, int itemIndex, Item showItem)
		{
		}

		/// <summary>
		/// 아이템링크 메가폰 메세지 수신
		/// </summary>
		public void ReceiveMegaphoneItemMessage(UInt64 agentCharNo, String charName, String message, int itemIndex, Item showItem)
		{
		}

		/// <summary>
		/// 커스터마이징 결과 이벤트
		/// </summary>
		/// <param name="bodyIndex">몸체 인덱스</param>
		/// <param name="earIndex">귀 인덱스</param>
		/// <param name="faceIndex">얼굴 인덱스</param>
		/// <param name="hairIndex">머리 인덱스</param>
		/// <param name="hairColorIndex">머리 색상 인덱스</param>
		/// <param name="lensColorIndex">렌즈 색상 인덱스</param>
		public void OnCustomizeShape(UInt16 bodyIndex, UInt16 earIndex, UInt16 faceIndex, UInt16 hairIndex,
		                             UInt16 hairColorIndex, UInt16 lensColorIndex)
		{
		}

		/// <summary>
		/// 동서남북 노티피케이션 메세지 수신
		/// </summary>
		/// <param name="languageCode">수신한 메세지</param>
		public void OnNotify(String languageCode)
		{
		}

		/// <summary>
		/// 튜토리얼 스킵 결과 이벤트
		/// </summary>
		public void OnSkipTutorial(TutorialSkip.Flyweight flyweight)
		{
		}

		/// <summary>
		/// 생명포션 설정 변경 이벤트
		/// </summary>
		public void OnHpPotionUseRate(Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight flyweight)
		{
		}

		/// <summary>
		/// 마력포션 설정 변경 이벤트
		/// </summary>
		public void OnMpPotionUseRate(Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight flyweight)
		{
		}

		/// <summary>
		/// 오토 플레이 관련 팝업창 닫기 이벤트
		/// </summary>
		public void CloseAutoPlayPopup()
		{
		}

		/// <summary>
		/// 텔레포트 아이템 사용 결과 이벤트
		/// </summary>
		public void OnUpdateItemTeleport(ushort itemIndex, bool cancel, UInt64 startTick, UInt64 endTick)
		{

		}

		/// <summary>
		/// 경험치 복귀 이용 ACK
		/// </summary>
		/// <param name="remainTicket">남은 마일</param>
		/// <param name="initRemainMin">설정 상태 남은 시간 분</param>
		public void OnOpenFriendFollow(Int32 remainTicket, Int32 initRemainMin)
		{
		}

		/// <summary>
		/// 채널 이동
		/// </summary>
		/// <param name="channelAway">노티 여부</param>
		/// <param name="errorCode">에러 코드</param>
		public void OnFriendFollowResult(Boolean channelAway, UInt32 errorCode)
		{
		}

		/// <summary>
		/// 유저 검색 결과
		/// </summary>
		public void OnUserSearchResult(Boolean success)
		{
		}

		/// <summary>
		/// 유저 검색 준비 완료 이벤트
		/// </summary>
		public void OnCompleteUserSearchView(NickNameSearchUserView.Info info)
		{
		}

		/// <summary>
		/// 경험치 복귀 남은 시간 처리
		/// </summary>
		public void OnFriendFollowAway()
		{
		}

		/// <summary>
		/// 경험치 복귀 완료 알림
		/// </summary>
		public void OnFriendFollowAlarm(UInt32 type)
		{
		}

		/// <summary>
		/// SkillPoint 업데이트 이벤트
		/// </summary>
		/// <param name="point">변경된 SkillPoint</param>
		public void OnUpdateSkillPoint(int layerIndex, int point)
		{
		}


		/// <summary>
		/// Left empty like every other handler here, so this event has no effect while the lobby
		/// scene is active.
		/// </summary>
		public void OnCheerupReward()
		{
		}


		/// <summary>
		/// 캐릭터 드랍아웃
		/// </summary>
		public void OnDropout()
		{
		}

		/// <summary>
		/// 결석 페널티 변경 이벤트
		/// </summary>
		/// <param name="isShowNotify">팝업 노출 여부</param>
		/// <param name="lastAttendanceDate">결석 페널티 타 수정 시간</param>
		public void OnAttendanceNotify(Boolean isShowNotify, DateTime lastAttendanceDate)
		{
		}

		/// <summary>
		/// 캐릭터 질문 답변관련 이벤트
		/// </summary>
		/// <param name="type">타입</param>
		/// <param name="value">OK OR NO</param>
		public void OnSetupCharacter(EFlag.Enum type, Boolean value)
		{
		}

		/// <summary>
		/// 스킬 쿨타임 감소
		/// </summary>
		/// <param name="skillIndex">Skill 식별자</param>
		/// <param name="decreaseTimeLength">쿨타임 감소 시간</param>
		public void OnDecreaseIndividualCooltime(UInt16 skillIndex, int decreaseTimeLength)
		{
		}

		/// <summary>
		/// 보존 스킬 쿨타임 즉시 완료
		/// </summary>
		/// <param name="skillIndex">Skill 식별자</param>
		public void OnRegistKeepSkillCooltime(UInt16 skillIndex)
		{
		}


		/// <summary>
		/// 펫 버프 스킬 설정 완료
		/// </summary>
		public void OnSetPetDeckBuffSkill(Byte slotIndex, UInt16 skillIndex)
		{
		}

		/// <summary>
		/// 서약 정보 갱신
		/// </summary>
		/// <param name="changeGrade">등급 승급 유무</param>
		public void OnUpdateBlessing(Boolean changeGrade)
		{
		}

		/// <summary>
		/// 미니 튜토리얼 개별 시작 성공
		/// </summary>
		/// <param name="index">시작한 튜토리얼 번호</param>
		/// <param name="success">튜토리얼 성공/실패</param>
		public void OnStartSystemTutorial(Int16 index, Boolean success)
		{
		}

		/// <summary>
		/// 뷰티삽 입장 ACK
		/// </summary>
		public void OnEnterBeautyShopAck(Boolean success)
		{
		}

		/// <summary>
		/// 소대 펫 버프스킬 지정 완료
		/// </summary>
		public void OnSetPetDeckBuffSetSkill(Byte slotIndex, UInt16 skillIndex)
		{
		}

		/// <summary>
		/// 소대 펫 버프 아이템 지정 완료
		/// </summary>
		public void OnSetPetDeckBuffItem(Byte slotIndex, UInt16 itemIndex)
		{
		}

		/// <summary>
		/// 소대 펫 피버타임 버프 지정 완료
		/// </summary>
		public void OnSetPetDeckFeverBuff(Boolean enable)
		{
		}

		/// <summary>
		/// 계정 탑승 제한 정보 갱신
		/// </summary>
		/// <param name="type">제한 타입</param>
		public void OnUpdateAccountLimiter(AccountLimiter.EType type, Int32 index)
		{
		}

		/// <summary>
		/// 펫 액션 Notify
		/// </summary>
		/// <param name="type">아템 타입</param>
		/// <param name="dataIndex">아이템 인덱스</param>
		/// <param name="itemName">아이템 이름</param>
		public void OnPetActionNotify(int type, ushort dataIndex, string itemName)
		{		
		}

		/// <summary>
		/// 무료 이용 시간 갱신
		/// </summary>
		public void OnFreeUseStamina(Int32 beforeStamina, Int32 afterStamina)
		{
		}

		/// <summary>
		/// 무료 이용 시간 갱신 실패
		/// </summary>
		/// <param name="errorCode">에러 코드</param>
		public void OnFreeUseStaminaFail(UInt32 errorCode)
		{
		}	
		#endregion
	}
	#endregion

}
