using System.Collections.Generic;
using static Logic.NProtocol.Code;
using static Logic.NFeature.NProperty.Auction;
using System;
using Logic.NFeature;
using static Logic.NFeature.Guild;
using Logic.NConfig;
using static Logic.NFeature.NProperty.Mail;

namespace Logic.NEvent
{
	/// <summary>
	/// The values fall into three groups of connection failures: login, away (moving between
	/// servers) and join (entering a field channel). Each group has a disconnect and a wrong-packet
	/// case plus a plain Fail. Login and Join also have a ConnectFail.
	/// </summary>
	public enum Error
	{
		LoginConnectFail,					// 연결 실패
		LoginingDisconnect,					// 로그인 중 연결 끊김
		LoginingWrongPacket,				// 로그인 중 잘못된 패킷 수신
		LoginFail,							// 로그인 실패(맞는 정보가 없습니다.)

		AwayDisconnect,						// 이동 중 연결 끊김
		AwayWrongPacket,					// 이동 중 잘못된 패킷 수신
		AwayFail,							// 이동 실패(파티정보가 맞지 않습니다.)

		JoinConnectFail,					// 필드\ㄴ\ 연결 실패
		JoinDisconnect,						// 필드\ㄴ\ 연결 끊김
		JoinWrongPacket,					// 필드\ㄴ\ 잘못된 패킷 수신
		JoinFail,							// 필드\ㄴ\ 실패(들어가려는 채널이 꽉 찼습니다.)
	}

	// 길드 신청 조건
	public enum GuildConditionType
	{
		/// <summary>
		/// None is 0, the default when no condition is set. The other members describe join
		/// restrictions, one of which is a level requirement.
		/// </summary>
		None,
		Joinable_TRUE,
		Joinable_Restrict,
		Joinable_FALSE,
		JoinLevel,
	}

	#region 로직 초기화 이벤트
	/// <summary>
	/// These callbacks cover connection and logic lifecycle. OnFailure is overloaded: the uint form
	/// carries an error code and the string form carries message text.
	/// </summary>
	public interface IBase
	{
		// 서버에 못 붙었을 때
		void OnOpenFail(Error error);

		// 서버가 끊어졌을 때
		void OnClose();

		// Ack 받았을 때
		void OnAck(Ack ack);

		// 오류 코드
		void OnFailure(uint error);

		// 일반 메시지(시스템 메시지)
		void OnFailure(string message);

		// 경고 메시지(시스템 메시지)
		void OnWarning(string message);

		// 일반 메시지(시스템 메시지)
		void OnMessage(List<string> messageList);

		// 일반 XML메시지
		void OnXmlMessage(string xmlMessage);

		// 디버그용 메시지
		void OnDebug(List<string> messageList);

		// 정지
		void OnPause();

		// 정지 상태에서 패킷 재전송
		void OnRepause();

		// 재개
		void OnResume();

		// 로직이 콜백도 없을 시 사용됨
		// 로직 초기화가 다 끝난 시점에서 호출
		void OnEntryRun();
	}
	#endregion 로직 초기화 이벤트



	#region 경매장 이벤트
	/// <summary>
	/// Auction UI notifications. Sale, cancel and money-receipt events pass the commission price
	/// next to the item, so the UI can show it without working it out again.
	/// </summary>
	public interface IGameAuction
	{
		void OnItemSalesRegistration(AuctionItem auctionItem, long commissionPrice);
		void OnCancelDeal(AuctionItem auctionItem, long commissionPrice);
		void OnCloseBuyItemPopup();
		void OnCloseTradeCancelPopup();
		void OnCloseSellInfoPopup();
		void OnCloseSoldOutPopup();
		void OnCloseBuyRegistSlotPopup();
		void OnPurchaseItem(Item item);
		void OnReceiveMoney(AuctionItem auctionItem, long commissionPrice);
		/// <summary>
		/// Only the item number is passed here, so the listener has to find the item itself.
		/// </summary>
		void OnAuctionItemSoldOut(long itemNo);
		void OnSearchSellItemSummary();
		void OnSearchSellItemDetail();
		void OnSearchTradeItem();
		void OnTradeItemExtensionSpace();
		void OnError(uint errorCode);
		void OnAuctionOpen();
		void OnNotUseAuction();
		void OnAuctionUnable();
		/// <summary>
		/// Reports a standard price together with its upper and lower limits, which the sell popup
		/// shows.
		/// </summary>
		void OnAuctionSellInfoPopupOpen(long standardPrice, long upPrice, long downPrice);
	}
	#endregion



	#region 캐쉬샵
	/// <summary>
	/// Each result reports success. The error argument defaults to 0, so success calls can leave it
	/// out.
	/// </summary>
	public interface IGameCashShop
	{
		// 캐쉬 차지
		void OnCashBuy(bool success, uint error = 0);

		// 캐쉬템 구매
		void OnCashItemBuy(bool success, uint error = 0);

		// 캐쉬템 선물
		void OnCashItemGift(bool success, uint error = 0);
	}
	#endregion


	#region 크리스탈샵
	public interface IGameCristalShop
	{
		// 레벨업 보상 상점 열림
		void OnCristalShopOpen();

		// 크리스탈 선택 상점 특정 탭 열림
		void OnCristalShopSelectOpen(int mainTab, int subTab);

		/// <summary>
		/// Same result shape as the cash shop: a success flag with an error that defaults to 0.
		/// </summary>
		void OnCristalItemBuy(bool success, uint error = 0);
	}
	#endregion


	#region 개발자 커맨드
	/// <summary>
	/// Developer and cheat hooks. The Report* methods hand over server-side simulation results in
	/// bulk.
	/// </summary>
	public interface IGameDevelop
	{
		// 커맨드 실행
		void OnCommand(List<string> stringList);

		// Dev 커맨드 실행
		void OnDevCommand(int index, List<string> stringList);

		// Dev shop 실행
		void OnDevShop(int from);

		// 치트 실행
		void OnCheat(List<string> stringList);

		// config 설정
		void OnDevConfig(string type, string value);

		// 아이템 강화 결과
		void OnUpgradeResult(List<UpgradeResult> resultList);

		// 랜덤 박스 결과
		void OnReportRandomBox(List<ReportRandomBox> resultList);

		// 가챠 결과
		void OnReportGacha(List<List<ReportGacha>> resultBundle);

		// 보석 조합 결과
		void OnReportJewelCombine(ReportJewelCombine result);

		// 보석 교환 결과
		void OnReportJewelTransform(string commandItem, int count, List<ReportJewelTransform> resultList);

		// 룰렛 결과
		void OnReportEventRoulette(List<ReportEventRoulette> resultList);

		// 서버 시간 결과
		void OnServerTime(DateTime serverTime);

		// 길드 출석 보상 치트
		void OnSetCheatGuildAttendance(bool isCheat);

		/// <summary>
		/// Gold apple draw results arrive as a list, like the other report callbacks.
		/// </summary>
		void OnReportGoldApple(List<ReportGoldApple> resultList);

		// Dev 용 이벤트 시스템
		void OnDevelopEcho(string type, int key, object value);
	}
	#endregion


	#region 보상
	/// <summary>
	/// Duty (task) notifications. Insert and InsertHistory take a flyweight, while Remove and
	/// RemoveHistory take only the duty index.
	/// </summary>
	public interface IGameDuty
	{
		// 의뢰 추가된 알림
		void Insert(NTable.NFlyweight.NDuty.Task.Flyweight taskFlyweight);

		// 의뢰 제거된 알림
		void Remove(int dutyIndex);

		// 의뢰 이력 추가
		void InsertHistory(NTable.NFlyweight.NDuty.Task.Flyweight flyweight);

		// 의뢰 이력 삭제
		void RemoveHistory(int dutyIndex);

		// 의뢰 갱신 알림
		void OnUpdate(NFeature.NProperty.Duty.Task task, bool isAchieve);

		// 의뢰 보상받음
		void OnReward(NTable.NFlyweight.NDuty.Task.Flyweight flyweight, NTable.NFlyweight.NReward.Reward.Flyweight rewardFlyweight);

		/// <summary>
		/// No arguments are passed, so the listener cannot tell why the reward failed.
		/// </summary>
		void OnRewardFail();

		// 이벤트 보상
		void OnEventReward(NFeature.NProperty.EventDuty.Task task);

		// 이벤트 보상 실패
		void	OnEventRewardFail(uint ErrorCode);

		// 이벤트 갱신
		void OnEventUpdate(NFeature.NProperty.EventDuty.Task task);

		// 이벤트 임무 받음
		void OnEventInsert(NFeature.NProperty.EventDuty.Task task);

		// 이벤트 임무 취소
		void OnEventRemove(NFeature.NProperty.EventDuty.Task task);

		// 이벤트 보상
		void OnFestivalReward(short festivalIndex);
	}
	#endregion


	#region 정예사냥
	// 정예사냥
	public interface IGameElite
	{
		// 파티에 정예사냥이 아닌 파티원이 들어온 상황을 알림
		void OnEnterMsg(string charName);

		// 정예사냥 길드 시설 들어갔을 때
		void OnOpen();

		// 1회 정예사냥 방 열기
		void OpenPrivateRoomUI(bool master);

		// 다회 정예사냥 방 열기
		void OpenPublicRoomUI(bool master, uint waitSecond);

		// 대기시간 갱신
		void OnTimeExtend(uint waitSecond);

		// 클리어된 정예사냥
		void OpenEliteClear(uint keepSecond, uint clearSecond, uint role, int itemIndex0, int itemIndex1, int itemIndex2, int itemIndex3, uint failReason);

		// 정예사냥 맵 정보 받음
		void OnEliteMapInfo();

		// 워프 상태 설정
		void OnChangeWarpState(int warpIndex, bool warpState, bool notify);

		// 우회 유도
		void OnReturnPosition();

		// 상자 계열 선택수신
		void OnBasicSelected(uint selectIndex);
		/// <summary>
		/// Another party member's selection. The plain OnBasicSelected is the local character's own
		/// choice.
		/// </summary>
		void OnBasicOtherSelected(uint selectIndex, string charName);

		// 상자 보상
		void OnBasicReward();

		// 한번 더 시작
		void OnOneMoreRewardStart(uint remainTick);

		// 한번 더 실패
		void OnOneMoreRewardFail();

		// 한번 더 보상
		void OnOneMoreReward(uint selectIndex);

		// 대기시간 갱신
		void OnRoomChange(uint waitSecond);

		// 초대
		void OnInvite(string charName);

		// 초대받음
		void OnInvited(ulong charNo, string charName, int eliteIndex, uint worldHandle, uint worldFrame, ushort localInfraIndex);

		// 거절
		void OnRefuse(string charName);

		// 비행어에서 수락됨
		void OnAcceptAway();

		// 수락됨
		void OnAccept();

		// 정예사냥 알림
		void OnNotify(string languageCode);

		// 정예사냥에서 생성된 유령몹의 수
		void OnDeadDummyCountNotify(uint maxCount, uint killCount);

		// 나가기
		void OnLeave(bool master, string charName, uint waitSecond, uint nextMasterHandle);

		// 오브젝트 하트 넣었을 때
		void OnEffect(byte index);

		// 캐릭터에 알림 표시
		void OnChatBubble(uint handle, string languageCode);

		// 자쿰 표시
		void OnZakumStart();

		// 자쿰 처치 완료(자쿰이 사망 액션에 들어간 시점)
		void OnZakumFinish();
	}
	#endregion


	#region 이벤트
	// 이벤트
	public interface IGameEvent
	{
		// 매생기 실패 메시지
		void OnMaeSaengOpenFail();

		// 매생기 성공 메시지
		void OnMaeSaengOpenSuccess(int itemIndex, bool isLotto);

		// 메생기 공지
		void OnMaeSaengLottoNotice(long charNo, string charName, NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight);
	}
	#endregion


	#region 원정대
	/// <summary>
	/// Expedition notifications. Enter and leave messages carry the user count after the change.
	/// </summary>
	public interface IGameExpedition
	{
		/// <summary>
		/// userCount is the count including the character who entered.
		/// </summary>
		void OnEnterMessage(string charName, int userCount);

		/// <summary>
		/// The leave message also names the next master by character number.
		/// </summary>
		void OnLeaveMessage(long nextMasterCharNo, string charName, int userCount);

		/// <summary>
		/// Expedition info has been received.
		/// </summary>
		void OnInfo();

		/// <summary>
		/// Closes the expedition popup.
		/// </summary>
		void OnCloseExpeditionPopup();

		// 진동
		void OnCameraShake(bool shake, int durationTick, int leftMove, int rightMove, int topMove, int bottomMove);

		// 슬로우
		void OnTimeSlow(string dummyCode);

		// 원정대 클리어
		void OnClear(int expeditionFlyweightIndex);

		// 원정대 공지
		void OnNotify(int showSecond, string languageCode, int countValue, int clockType, string bossName);

		// 부활창 닫기
		void OnCloseExpeditionRevivePopup();

		// 랭킹 열기
		void OnRankingOpen(bool same);

		// 랭커 갱신
		void OnRankerRefreash(int ranking);

		// 대기창 열기
		void OnWaitRoomOpen(bool privateRoom, ulong masterCharNo, int userCount);

		// 대기창 상태 갱신
		void OnRoomChange();

		// 시작 대기시간
		void OnTimeExtend(uint startCountdownSec);

		// 원정대 타임 오버 팝업 열림
		void OnExpeditionTimeLimitOpen(DateTime endTime);

		// 원정대 제한시간 종료
		void OnTimeOver();

		// 거부
		void OnRefuse(string charName);

		// 초대 실패
		void OnInvite(uint error, string charName);

		// 초대됨
		void OnInvited(ulong charNo, string charName, long expeditionNo, int expeditionIndex, int modeIndex, ushort localInfraIndex);

		// 오류 결과 코드
		void OnErrorMessage(uint result);

		// 원정대 정보 열림
		void OnOpenInfo(uint level, bool success);
	}
	#endregion


	#region 친구
	/// <summary>
	/// Friend list notifications. OnInvite is overloaded: the string form confirms a request this
	/// client sent, and the three-argument form is an incoming request.
	/// </summary>
	public interface IGameFriend
	{
		/// <summary>
		/// Refreshes one friend entry in a single call: online state, channel, level, world and
		/// last logout time.
		/// </summary>
		void OnReflashItem(ulong friendCharNo, bool online, ushort channelIndex, ushort level, int worldIndex, DateTime logoutTime);

		// 추가
		void OnInvite(string accepterName);

		// 친구 추가 요청
		void OnInvite(ulong requesterCharNo, uint requesterHandle, string requesterName);

		// 추가 성공
		void OnFriendInsert(ulong charNo);

		// 캐시샵 전용 추가
		void OnCashShopFriendInsert(ulong charNo);

		// 존재하지 않는 친구
		void OnNotExistFriend();

		// 삭제
		void OnDelete(ulong deleteCharNo, string deleteCharName);

		// 온라인
		void OnOnline(ulong charNo);

		// 오프라인
		void OnOffline(ulong charNo);

		// 요청한 친구가 응답함
		void OnFriendRefuse(string charName);
	}
	#endregion


	#region 길드
	/// <summary>
	/// Guild notifications. As with the friend interface, OnInvite with one string is a sent invite
	/// and the longer overload is an invite received.
	/// </summary>
	public interface IGameGuild
	{
		// 길드 얻기 성공
		void OnInfo();

		/// <summary>
		/// The character has joined a guild.
		/// </summary>
		void OnJoin();

		// 길드 삭제 되었습니다.
		void OnDestroy(string guildName);

		// 길드원 추가됐습니다.
		void OnInsert(Guilder guilder);

		// 길드원 제거되었습니다.(길드 가입 신청 처리)
		void OnRemove();

		// 길드를 탈퇴 했습니다.
		void OnExit(string guildName);

		// 길드 마스터가 변경 되었습니다.
		void OnChangeLeader(Guilder leader);

		// 길드 신청 목록 읽음.
		void OnReadJoin();

		// 길드 신청 자정보 읽음.
		void OnReadJoinView(Joiner joiner);

		// 길드 공지사항 읽음.
		void OnReadNoticeView(Notice notice);

		// 길드 공지사항 삭제 했습니다.
		void OnDeleteNotice(long noticeNo);

		// 길드 공지사항 수정 했습니다.
		void OnReWriteNotice(Notice notice);

		// 길드 공지사항 추가 했습니다.
		void OnAddNotice(Notice notice);

		// 길드원 출석 버튼 누름
		void OnAddAttendance(AttendacneGuilder attendance);

		// 길드원 정보 읽음.
		void OnReadAttendanceView(AttendacneGuilder attendance);

		// 길드원 출석 보상 가져옴.
		void OnGetAttendanceReward();

		/// <summary>
		/// Shows an offline guild member's details.
		/// </summary>
		void OnReadOfflineView(Guilder guilder);

		// 길드원이 오프라인 했습니다.
		void OnOffline(Guilder guilder);

		// 길드원이 온라인 했습니다.
		void OnOnline(Guilder guilder);

		// 길드원 온라인 리스트 읽음.
		void OnOnlineList();

		// 이름으로 검색 받음.
		void OnSearchName(List<SearchInfo> list);

		// 넘버로 검색 받음.
		void OnSearchNo(List<SearchInfo> list);

		// 추천 검색 받음.
		void OnSearchRecommend(List<SearchInfo> list);

		// 공지 목록 받음
		void OnReadNotice();

		// 출석 목록 받음
		void OnReadAttendance();

		// 랭킹 받음.
		void OnSearchRanking(List<SearchInfo> list);

		// 길드 초대
		void OnInvite(string accepterName);

		// 초대받음.
		void OnInvite(ulong guildNo, string guildName, int guildMaxCount, ulong requesterCharNo, string requesterCharName);

		// 추천 갱신시 받을 정보 없는 경우
		void OnEmpty();

		// 길드 신청 완료
		void OnRequestJoin();

		// 길드 신청 허가
		void OnAcceptJoin(string charName);

		// 길드 신청 거부
		void OnDeleteJoin(string charName);

		// 길드 마크 변경 성공
		void OnChangeMarkSuccess();

		// 길드 마크 변경
		void OnChangeMark();

		// 길드 설명 변경 성공
		void OnChangeDescriptionSuccess();

		// 길드 신청 조건 변경
		void OnChangeCondition(GuildConditionType conditionType);

		// 길드 설명 변경
		void OnChangeDescription();

		// 길드원 레벨 변경
		void OnChangeGuilderLevel(Guilder guilder);

		// 길드 가입 신청 초기화
		void OnClearGuildJoining();

		// 길드 인장 정보 수신
		void OnReadSeal(List<Sealer> list);

		// 길드 인장 유저 조회 수신
		void OnReadSealView(ulong charNo, string charName, int job, int level);

		// 길드 인장 정보 변경
		void OnUpdateSeal(List<Sealer> list);

		// 모든 인장 수집 완룐
		void OnCompleteSeal();

		// 길드 아지트 비행어
		void OnEnterAgitAway();

		// 길드 아지트 입장
		void OnEnterAgit(bool channelAway, NTable.NFlyweight.NWorld.Place.Flyweight place);

		// 길드 아지트 퇴장
		void OnLeaveAgit();

		// 길드 아지트 비행어 퇴장
		void OnLeaveAgitAway();

		// 수호신 정보
		void OnReadGuardian(int level, int exp, int tribute);

		// 수호신 정보 갱신
		void OnUpdateGuardian(int level, int exp, int tribute);

		// 연회 열어졌음.
		void OnCreateBanquet(DateTime endTime, ulong hostCharNo, string hostName);

		// 연회 들어왔음.
		void OnEnterBanquet(ulong joinerCharNo, string joinerName);

		/// <summary>
		/// Reports the guild's leader by guild and character number.
		/// </summary>
		void OnLeaderInfo(ulong guildNo, ulong leaderCharNo, string leaderName);

		// 길드 신청을 취소합니다.
		void OnUnrequestJoin();

		/// <summary>
		/// The invited character declined.
		/// </summary>
		void OnInviteRefuse(string charName);

		//길드 버프
		// 버프 정보
		void OnBuffInfo();

		// 버프 쿨타임 알림
		void OnBuffCoolTime(int buffIndex, bool cancel, int useCount, DateTime useTime);

		// 학습시 에러 발생
		void OnLearnBuffError(uint errorCode);
		//연회 생성시 에러 발생
		void OnBanquetCreatError(uint errorCode);

		/// <summary>
		/// Shows details of a banquet.
		/// </summary>
		void OnReadBanquetView(GuildBanquet banquet);

		/// <summary>
		/// Experience granted by a banquet.
		/// </summary>
		void OnBanquetExp(int exp);

		/// <summary>
		/// Guild level changed. No values are passed, so the listener reads the new state itself.
		/// </summary>
		void OnChangeGuildLevel();

		/// <summary>
		/// Level change notice with a type and the points that were added.
		/// </summary>
		void OnChangeGuildLevelMessage(int type, int addPoint);

		/// <summary>
		/// The banquet state should be redrawn.
		/// </summary>
		void OnRefreshBanquet();
	}
	#endregion


	#region 아이템
	/// <summary>
	/// Item results. Most actions come as a pair: the success callback carries the changed Item,
	/// and the matching Fail callback carries nothing or only an error code.
	/// </summary>
	public interface IGameItem
	{
		/// <summary>
		/// Pet callbacks identify the pet deck slot by byte index.
		/// </summary>
		void OnCallPet(byte slotIndex, IAgent petAgent);
		void OnRescissionPet(byte slotIndex, IAgent petAgent);
		/// <summary>
		/// Feeding passes the pet level flyweights from before and after, so the UI can show the
		/// change.
		/// </summary>
		void OnFeedFromPetDeck(byte slotIndex, Item item, NTable.NFlyweight.NItem.PetLevel.Flyweight prevLevel, NTable.NFlyweight.NItem.PetLevel.Flyweight nextLevel);
		void OnInstallPetEquipItem(byte slotIndex, NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight);
		void OnUninstallPetEquipItem(byte slotIndex);
		void OnUpgradePetEquipItem(byte slotIndex, Item item, NTable.NFlyweight.NItem.PetEquipLevel.Flyweight prevLevel, NTable.NFlyweight.NItem.PetEquipLevel.Flyweight nextLevel);
		void OnExtendPeriodFromPetDeck(byte slotIndex, Item item);
		/// <summary>
		/// A sale by single index reports only that index. OnSellItems is the bulk form.
		/// </summary>
		void OnSellItem(short index);
		void OnSellItemFail();
		void OnSellItems();
		void OnSellItemsFail();
		void OnBuyItem(ushort itemIndex);
		void OnBuyItemFail();
		void OnSuccessWarp();
		void OnUpgradeItem(Item item, NTable.NFlyweight.NUpgrade.Default.BinaryFlyweight prevDefaultFlyweight);
		void OnUpgradeItemFail();
		void OnUnseal(Item item);
		/// <summary>
		/// Storage and bag expansions pass both the old and the new flyweight. The bag version also
		/// passes the total size.
		/// </summary>
		void OnExpandStorage(NTable.NFlyweight.NStorage.Storage.Flyweight prev, NTable.NFlyweight.NStorage.Storage.Flyweight current);
		void OnStorage();
		void OnExpandStorageByTicket();
		void OnDropItem(int index);
		void OnExpandBag(NTable.NFlyweight.NBag.Bag.Flyweight prev, NTable.NFlyweight.NBag.Bag.Flyweight current, int totalSize);
		void OnInitializeItemUpgrade(Item item);
		void OnUseNamePlate(NTable.NFlyweight.NAgent.NameTag.Flyweight NameTag);
		/// <summary>
		/// Times are passed as ulong. The sender's view info is included for display.
		/// </summary>
		void OnUseMegaphoneBanner(int itemIndex, List<string> messageList, string name, ulong appearTime, ulong walkOutTime, ulong playTime, UserView.Info info);
		void OnMegaphoneInFail(uint ErrorCode);
		void OnMegaphoneClose();
		void OnMegaphoneMessageZero();
		void OnUseWeatherEffect(NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, ulong endTime, string charName, string message);
		void OnWeatherEffectFail(uint ErrorCode);
		void OnCloseWeatherEffect();
		void OnSuitClose();
		void OnValuation(Item item);
		void OnValuationFail();
		void OnValuationRetry(Item item, NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight newGradeFlyweight, bool choosable);
		void OnValuationRetryFail();
		void OnChoosePotential(Item item);
		void OnChoosePotentialFail();
		/// <summary>
		/// Maps a short key to an int count, alongside the gold leaf amount gained.
		/// </summary>
		void OnDisassemble(Dictionary<short, int> resultTree, long goldleafCount);
		void OnDisassembleFail();
		void OnUseRandomBox(int boxType, Item item, NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, int stackCount, int specialPoint);
		void OnUseRandomBoxFail();
		void OnPotentialStamp(Item item);
		void OnPotentialStampFail();
		void OnPotentialScroll(Item item, bool success);
		void OnPotentialScrollFail();
		void OnUseKarmaScissors(Item item, int itemIndex);
		void OnUseKarmaScissorsFail();
		void OnMasterPiece(Item item, NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight);
		void OnMasterPieceFail();
		void OnUseRebirthFlame(Item item, int itemIndex);
		void OnUseRebirthFlameFail();
		void OnUseTeleport();
		void OnTransmission(Item item);
		void OnTransmissionFail();
		void OnAutoHuntPotion(int beforeStamina, int afterStamina);
		void OnAutoHuntPotionFail(uint errorCode);
		void OnToadHammer(Item item);
		void OnToadHammerFail();
		void OnGacha(List<Item> listItem);
		void OnGachaFail();
		void OnUseTicket(NTable.NFlyweight.NItem.Item.BinaryTicket.ETicketType type, int ticketCount);
		void OnUseBuffPotionFail(uint ErrorCode);
		void OnNicknameChange();
		void OnNicknameChangeFail(uint ErrorCode);
		void OnOpenBoxPackage();
		void OnOpenBoxChoice();
		void OnMoveFromBagToStorageMultiple();
		void OnMoveFromStorageToBagMultiple();
		void OnUseAddCharSlot();
		void OnUseRandomMoneySuccess(int itemNo, long addMoney);
		/// <summary>
		/// On failure, passes the min and max of the random range and the bag's money cap.
		/// </summary>
		void OnUseRandomMoneyFail(long min, long max, long bagMax);
		void OnPetPeriodExtension(Item item);
		void OnJewelCombineResult(Item item, bool isSuccess);
		void OnJewelTransformResult(Item item);
		void OnUseExpandStorageTicketMessage();
		void OnUseExpandBagTicketMessage();
		/// <summary>
		/// A jewel slot is addressed by page and by offset within that page.
		/// </summary>
		void OnJewelAttach(byte page, byte offset);
		void OnJewelAttachFail();
		void OnJewelDetach(byte page, byte offset);
		void OnJewelDetachFail();
		void OnJewelUsepageUpdate(int page);
		void OnUpdateJewelDeckPageCount();
		void OnDirectUpgradeItem(int count);
		void OnDirectUpgradeItemFail();
		void OnStepUpgradeItem(int count);
		void OnStepUpgradeItemFail();
		void OnInocentItem(int changeCount);
		void OnInocentItemFail();
		/// <summary>
		/// The indices of the gold apples that were bought.
		/// </summary>
		void OnBuyGoldApple(List<int> indexList);
	}
	#endregion


	#region 입장
	// 입장시 필요한 이벤트
	public interface IGameJoin
	{
		// 로비 입장 완료
		void OnJoinLobby();

		// 필드(채널) 입장 완료
		void OnJoinField();

		// 이동 실패(파티 정보가 맞지 않습니다.)
		void OnAwayFail();

		// 이동 중 접속이 끊겼습니다.
		void OnAwayDisconnect();

		// 캐릭터 등록 실패(삭제예정 캐릭터가 아닙니다.등)
		void OnCreateCharacterFail();

		// 캐릭터 등록 성공
		void OnCreateCharacter(NFeature.NAgent.LobbyUser agent);

		// 캐릭터 영구 삭제됨(서버목록에서 재삭제 시도로 받음)
		void OnDeleteCharacter(long charNo);

		// 캐릭터 삭제 취소 성공
		void OnCancelDeleteCharacter(long charNo);

		// 유저찾기 받음
		void SearchUserEqualWorld(IAgent agent, bool existParty);

		// 스테미너 갱신(전투, 비전투)
		void OnUpdateStamina(bool battle, int stamina);

		// 스테미너 구매 정보
		void OnInitStaminaPurchaseInfo(int purchaseCount, NTable.NFlyweight.NCharacter.StaminaPurchase.Flyweight flyweight);

		// 스테미너 구매 완료
		void OnPurchaseStamina(int stamina, int purchaseCount, NTable.NFlyweight.NCharacter.StaminaPurchase.Flyweight flyweight);

		// 조회할 유저의 세부 정보 수신
		void OnCompleteView(UserView.Info info);

		// 캐쉬 조정
		void OnAdjustCash();

		// 돈 조정
		void OnAdjustMoney();

		// 골드 리프 조정
		void OnAdjustGoldLeaf();

		// 캐릭터 슬롯 구매
		void OnBuyCharacterSlot();

		// 광고 갱신
		void OnInitBanner();

		// 탭조이 샵 리스트 들어옴
		void OnShowTapjoyBanner(NTable.NBanner.Tapjoy tapjoy);

		// 토이 샵 리스트 들어옴
		void OnShowToyBanner(ushort index);

		/// <summary>
		/// A generic named event with a category and two free string parameters.
		/// </summary>
		void OnCustomEvent(string name, string category, string p1, string p2);

		// 추방됨
		void OnKick(uint errorCode);

		// 첫 친구 보상
		void OnFirstFriends();

		// 다른 캐릭터의 UI를 갱신하기 위해서(이름 변경)
		void OnChangeCharacterName(long charNo, string charName);

		// 사용할 수 없는 닉네임으로 변경함
		void OnBlockNickName(long charNo);

		// 핑
		void OnPing(ulong diff);

		// 매크로 경고
		void OnPreventMacro(int cautionCount);

		// 크리스탈 갱신
		void OnChangeCrystal();

		// 비행어 대기 큐
		void OnAwayPending();
	}
	#endregion


	#region 우편
	/// <summary>
	/// Mailbox notifications. OnRemoveMail's failCount defaults to 0, so a full success can leave
	/// it out.
	/// </summary>
	public interface IGameMail
	{
		/// <summary>
		/// The mailbox has opened.
		/// </summary>
		void OnOpen();
		/// <summary>
		/// The active mail tab has changed.
		/// </summary>
		void OnChangeTab(MailType tabType);
		/// <summary>
		/// Says whether the new mail belongs to the account or to the character.
		/// </summary>
		void OnInsertMail(bool isAccountMail);
		/// <summary>
		/// A mail, given by number, has been received.
		/// </summary>
		void OnReceiveMail(long mailNo);
		/// <summary>
		/// Receiving a mail failed.
		/// </summary>
		void OnReceiveMailFail();
		/// <summary>
		/// failCount is the number of mails that could not be removed.
		/// </summary>
		void OnRemoveMail(long mailNo, int failCount = 0);
		/// <summary>
		/// The mailbox counts should be refreshed.
		/// </summary>
		void OnMailBoxCountReflash();
		/// <summary>
		/// A mail is about to expire.
		/// </summary>
		void OnNoticeExpireMail();
	}
	#endregion


	#region 미니던전
	/// <summary>
	/// Mini dungeon notifications. Progress callbacks pass the remaining seconds with running
	/// totals, not deltas.
	/// </summary>
	public interface IGameMiniDungeon
	{
		/// <summary>
		/// Entry was refused, with an error code.
		/// </summary>
		void OnEnterError(uint errorCode);
		/// <summary>
		/// Says whether play time has started and whether the revive popup should be opened.
		/// </summary>
		void OnEnter(bool playTime, bool openRevivePopup);
		/// <summary>
		/// Opening state together with timer, monster set and ticket counts.
		/// </summary>
		void OnOpen(bool open, int initRemainMin, int monsterSetFlyIndex, int remainSec, int remainTicket);
		/// <summary>
		/// Play time has started, with the seconds remaining.
		/// </summary>
		void OnPlayTimeStart(int remainSec);
		/// <summary>
		/// totalGainExp is a running total for the current play.
		/// </summary>
		void OnGainExp(int remainSec, int totalGainExp);
		/// <summary>
		/// totalGainMoney is a running total for the current play.
		/// </summary>
		void OnGainMoney(int remainSec, int totalGainMoney);
		/// <summary>
		/// totalKillMonsterCount is a running total for the current play.
		/// </summary>
		void OnKillMonsterCount(int remainSec, int totalKillMonsterCount);
		/// <summary>
		/// The dungeon result is ready.
		/// </summary>
		void OnResult();
		/// <summary>
		/// Closes the revive popup.
		/// </summary>
		void OnRevivePopupClose();
		/// <summary>
		/// Switches the result popup to the given tab of the scene-side result popup.
		/// </summary>
		void OnResultPopupChangeTab(global::NGameObject.NControl.NMiniDungeon.NewResultPopup.ETab tabType);
		/// <summary>
		/// Stops the dungeon timer.
		/// </summary>
		void OnStopTimer();

		// 미니던전 내에서 버프 구매 성공시 호출
		void OnInGameBuyBuff(List<ushort> buffIndexList);

		// 미니던전 내에서 버프 구매 실패시 호출( 폐쇄된 미니던전, 골드잎 부족 등 )
		void OnInGameBuyBuffError(uint errorCode);
	}
	#endregion


	#region 운영자
	/// <summary>
	/// Operator-driven events and account linking. Each Fail variant carries a uint error code.
	/// </summary>
	public interface IGameOperate
	{
		/// <summary>
		/// A notice with its message and the time it ends.
		/// </summary>
		void OnNotice(DateTime endTime, string message);

		// 가디언 에이전트에서 하드웨어 시드를 받는 루틴
		void OnXignCodeSeed(string seed);

		// 이벤트 패키지 읽기 성공/실패
		void OnReadEventPackage(bool success);

		/// <summary>
		/// Updates the use count for one index.
		/// </summary>
		void OnUpdateCountLimit(int index, int count);

		// 연동요청
		void OnAssociation();

		// 연동요청실패
		void OnAssociationFail(uint ErrorCode);

		// 연동해제
		void OnAssociationClear();

		// 연동해제 실패
		void OnAssociationClearFail(uint ErrorCode);

		// 메이플 아이디 리스트
		void OnMapleIDList(List<string> listId);

		// 아이디 선택
		void OnChoiceOnlineID();

		// 아이디 선택 실패
		void OnChoiceOnlineIDFail(uint ErrorCode);

		// 쿠폰 결과
		void OnCouponResult(uint errorCode);

		// 서버 이탈자 자동 채팅 금지
		void OnBan(int subType);

		// 셧다운 메세지
		void OnShutDown(GameServer.TLocalActive localActive);

		// 핫타임
		void OnHotTime();

		// 기간 만료 아이템 정보(이름)
		void OnExpirePeriodItemNameSetting(NFeature.NExpirePeriod.ExpirePeriod.ExpireData expireData, Item item);

		// 보상창 열림
		void OnLevelRewardOpen();

		// 보상 받음
		void OnLevelReward(bool goldLeaf, bool crystal, NTable.NFlyweight.NLevelReward.LevelReward.Flyweight flyweight);
		
		// 룰렛 이벤트 읽기 성공/실패
		void OnReadEventRoulette(bool success);

		// 운영 이벤트 룰렛 결과
		void OnEventRouletteResult(bool success, int eventIndex, int productIndex);

		// 운영 이벤트 참여 개수 업데이트
		void OnUpdateEventCountLimit(int index, int count);

		// 월간 운영 시스템 온
		void OnMonthlyChargeOpen();
		/// <summary>
		/// Opens the monthly battle screen.
		/// </summary>
		void OnMonthlyBattleOpen();

		// 이벤트 초기화 
		void OnResetAccountTimeRecord(NFeature.NProperty.TimeRecordAccount.EType type);

		// 소각 이벤트 참여
		void OnBurningCharacter(int eventIndex, long charNo);

		// 주간 출석 체크
		void OnWelcomeReward(int eventIndex, int rewardOffset);

		// 주사위 굴리기
		void OnEventDiceRun(int eventIndex, int dice, string rewardCode);

		// 주사위 주기별 보상
		void OnEventDiceCycleReward(int eventIndex, int cycle, string rewardCode);

		// 주사위 이벤트 보상 정보
		void OnEventDiceRewardInfo(int eventIndex, bool changeReward);

		// 가위바위보 룰렛 보상정보
		void OnEventRockPaperScissorsInfo(int eventIndex, bool changeReward);

		// 가위바위보 게임 stage
		void OnEventRockPaperScissorsRun(int eventIndex, int gameIndex, int winResult);

		// 플레이타임 보상 정보
		void OnEventPlayTimeInfo(int eventIndex, bool changeReward);

		// 플레이타임 10분 마다 보상
		void OnEventPlayTimeGetReward(int eventIndex, int minute);
	}
	#endregion


	#region 파티
	/// <summary>
	/// Party notifications. OnInvite and OnJoinRequest are overloaded: the string forms report the
	/// local action, and the long forms are incoming requests with the sender's location.
	/// </summary>
	public interface IGameParty
	{
		// 초대함
		void OnInvite(string charName);

		// 초대받음
		void OnInvite(ulong requesterCharNo, uint requesterHandle, string requesterCharName, uint PartyFrame, ushort infraIndex, ushort channelIndex, bool partyExp);

		// 파티 요청함
		void OnJoinRequest(string charName);

		// 파티 요청받음
		void OnJoinRequest(ulong requesterCharNo, uint requesterHandle, string requesterCharName, uint PartyFrame, ushort infraIndex, ushort channelIndex);

		// 거부
		void OnRefusal(string charName);

		// 거부
		void OnJoinRefusal(string charName);

		// 맺어짐
		void OnJoin();

		// 파티 나갔음
		void OnLeave();

		// 파티 신청이 가능한 상태인지 알아보기(남이 초대 중이거나, 파티에 이미 소속됐다거나)
		void OnCheckJoinPossible(ulong myCharNo, uint myHandle, string myCharName);

		// 파티장이 바뀜
		void OnChangeLeader();

		// 강퇴됨
		void OnKick(uint handle, string charName, ulong charNo);

		// 파티원이 참가할 차례
		void OnJoin(NFeature.Party.Partner partner);

		// 파티원이 이탈할 차례
		void OnLeave(NFeature.Party.Partner partner);

		// 파티 상황이 변경됨
		void OnUpdate();

		// 마지막 하나 남음
		void OnFinal();

		// 파티 시 자동 사냥 등록
		void OnAutoParty();

		// 파트너가 온라인이 될 차례
		void OnOnline(string charName, ulong charNo);

		// 파트너가 오프라인이 될 차례
		void OnOffline(string charName, ulong charNo);

		/// <summary>
		/// Closes the party away popup.
		/// </summary>
		void OnPartyAwayPopupClose();

		// 비행어로 이동됨
		void OnAcceptAway();

		// 자동 수락 설정 변경됨
		void OnAutomaticJoin(bool auto);
	}
	#endregion


	#region 의뢰(퀘스트)
	/// <summary>
	/// Quest notifications. History is added by flyweight and removed by index. OnGiveup and
	/// OnForceGiveup take a ushort index, while OnRemove takes an int.
	/// </summary>
	public interface IGameQuest
	{
		// 추가된 알림
		void OnInsert(NFeature.NProperty.Quest.Task task);

		// 제거된 알림
		void OnRemove(int questIndex);

		// 퀘스트 이력 추가
		void OnInsertHistory(NTable.NFlyweight.NQuest.Task.BinaryFlyweight questFlyweight);

		// 퀘스트 이력 삭제
		void OnRemoveHistory(int questIndex);

		// 갱신 알림
		void OnUpdate(NFeature.NProperty.Quest.Task task, NFeature.NProperty.Quest.Passive passive);

		// 보상받음
		void OnReward(NTable.NFlyweight.NQuest.Task.BinaryFlyweight taskFlyweight);

		// 이정표 중단
		void OnGiveup(ushort questIndex);

		// 강제 이정표 중단
		void OnForceGiveup(ushort questIndex);

		// 오류 알림
		void OnFail();
	}
	#endregion

	#region 랭킹
	/// <summary>
	/// Ranking notifications. scrollType and jobType are ushort here but int in the Murung variant.
	/// </summary>
	public interface IGameRanking
	{
		// 랭킹 갱신 요청 받았을 때
		void OnSetRankingList(ushort scrollType, ushort jobType);

		// 머릿속의 지우개 랭킹 갱신 요청 받았을 때
		void OnSetMurungRankingList(int scrollType, int jobType, int rankType);

		// 캐릭터 정보 요청 완료
		void OnCompleteTopUserSearchView(UserView.Info info, long rank);
		/// <summary>
		/// Reports a ranking request error.
		/// </summary>
		void OnError(uint errorCode);
		/// <summary>
		/// A ranking request has completed.
		/// </summary>
		void OnComplete();

		// 검색 중
		void OnSearching();

		// 머릿속의 지우개 내 정보 요청
		void OnSetMurungMyInfo();

		// 머릿속의 지우개 보상 목록 요청
		void OnSetMurungRewardInfo();

		// 머릿속의 지우개 보상 요청
		void OnSetMurungReward(int rewardCoin, int receiveReward, bool ExistRewardInfo, int RankType, long WeeklyMyRank);

		// 머릿속의 지우개 보상 수령 가능여부 확인
		void OnIsAccpetMurungReward(bool isPossibleReceiveReward);

		// 머릿속의 지우개 보상 수령 요청
		void OnAcceptMurungReward();
	}
	#endregion

	#region 결과
	/// <summary>
	/// Combat results. Overloads tell apart the local User and other agents. Health is long, while
	/// mana and damage are int.
	/// </summary>
	public interface IGameResult
	{
		// 1대1 공격
		void OnAttackDamage(User attacker, IAgent defender, ulong tick, byte status, long health64, int mana, int damage, uint markerHandle, int effect, byte hitOffset, int splitOffset, bool fromSkill);
		/// <summary>
		/// When the defender is the User, there is no hitOffset parameter.
		/// </summary>
		void OnAttackDamage(IAgent attacker, User defender, ulong tick, byte status, long health64, int mana, int damage, uint markerHandle, int effect, int splitOffset, bool fromSkill);
		/// <summary>
		/// The general form, for when neither side is the local User.
		/// </summary>
		void OnAttackDamage(IAgent attacker, IAgent defender, ulong tick, byte status, long health64, int mana, int damage, uint markerHandle, int effect, byte hitOffset, int splitOffset, bool fromSkill);

		// 체력과 마력 동시 회복
		void OnResource(long currentHealth64, int currentMana, int effect, ushort callerIndex, byte type, long health64, int mana, ulong remainTick, ulong startTick = 0);
		/// <summary>
		/// Recovery for another agent. It has no remainTick or startTick.
		/// </summary>
		void OnResource(IAgent agent, long currentHealth64, int currentMana, int effect, ushort callerIndex, byte type, long health64, int mana);

		// 경험치 증가
		void OnExperience(int addExperience, long totalExperience);
		/// <summary>
		/// The overload that splits party experience from normal experience.
		/// </summary>
		void OnExperience(int PartyExperience, int NormalExperience, long totalExperience);

		// 레벨 변경
		void OnChangeLevel(ushort prev, ushort after);
		/// <summary>
		/// Level change for another agent. Only the new level is passed.
		/// </summary>
		void OnChangeLevel(IAgent agent, ushort level);

		// 이펙트 전송
		void OnEffectNoTarget(ulong tick, int index, uint markerHandle, NFeature.NResult.Target fromTarget, uint sourceHandle, bool fromSkill);
		/// <summary>
		/// A targeted effect. It adds a duration and the target marker on top of the untargeted
		/// form.
		/// </summary>
		void OnEffectToTarget(ulong tick, uint timeLength, int index, uint markerHandle, uint toTargetMarkerHandle, NFeature.NResult.Target fromTarget, NFeature.NResult.Target toTarget, bool fromSkill);

		// 버프
		void OnBuffEnter(NFeature.NResult.Buff buff);
		/// <summary>
		/// Buff applied to another agent.
		/// </summary>
		void OnBuffEnter(IAgent agent, NFeature.NResult.Buff buff);
		/// <summary>
		/// temptationBuff defaults to false.
		/// </summary>
		void OnBuffLeave(NFeature.NResult.Buff buff, bool temptationBuff = false);
		/// <summary>
		/// Buff removed from another agent.
		/// </summary>
		void OnBuffLeave(IAgent agent, NFeature.NResult.Buff buff);

		// 특정 버프 공격 횟수 표시 
		void OnBuffAttackCounterChanged(NFeature.NResult.Buff buff, int count);

		// 부활예약
		void OnReviveReserve(int effect);
		/// <summary>
		/// Revive reservation for another agent.
		/// </summary>
		void OnReviveReserve(IAgent agent, int effect);

		// 이펙트 취소
		void OnRemoveShotEffect(ulong tick, int effect, uint markerHandle, uint sourceHandle);

		// [하이드]
		// 플래쉬
		void OnEffectFlash(IAgent agent, ulong tick, int effect, int fromX, int fromY, int toX, int toY, int factorPercent, uint markerHandle);

		// 해적
		// 파동
		void OnEffectWaveShot(IAgent agent, ulong tick, int effect, uint timeLength, uint markerHandle, int fromX, int fromY, int toX, int toY, bool direction, bool vertical, bool Return);

		// 보스 공격력 테스트 메세지
		void OnDebugWaveShot(NProtocol.NState.NRun.NResult.SN_DebugWaveShot.Data data);

		// [서머너] 테세우스에 탄환 콤보 갯수 표시
		void OnComboCount(int prevCount, int currentCount);

		// 해방키
		void OnCheckLiberaionKey();

		// 데몬슬레이어[마그넷]
		void OnMagicDebrisMove(ulong tick, uint timeLength, IAgent fromAgent, IAgent targetAgent);
	}
	#endregion
}
