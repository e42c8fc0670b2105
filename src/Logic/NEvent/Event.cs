using System;
using System.Collections.Generic;
using Logic.NFeature;
using Place = Logic.NTable.NFlyweight.NWorld.Place;

namespace Logic.NEvent
{
    /// <summary>
    /// Callbacks raised while logging in, from server connection through channel and group
    /// selection to joining the game.
    /// </summary>
    public interface ILogin
    {
        void OnLogin();
        /// <summary>
        /// waitCount is the queue position reported while the server holds the login back.
        /// </summary>
        void OnWait(uint waitCount);
        void OnChannelList(Logic.NFeature.GameServer.Group group);
        void OnGroupList();
        void OnJoin();
        void OnRemoveGuest();
    }

    public interface IGameUser
    {
        void OnEnableControl(bool enable);
        /// <summary>
        /// The agent overload targets one agent, and restore says whether its earlier control state
        /// comes back.
        /// </summary>
        void OnEnableControl(IAgent agent, bool enable, bool restore);
        void OnRefreshChannelList(Logic.NFeature.GameServer.Group group);
        void OnReadLocation(List<Logic.NFeature.LocationView> dicLocation);
        void OnChannelAway();
        void ReceiveChatMessage(IAgent agent, ulong agentCharNo, string message);
        void ReceiveChatPartyMessage(ulong charNo, uint agentHandle, string name, string message);
        void ReceiveChatWhisperMessage(ulong senderCharNo, string senderName, string message, string recvCharName);
        void ReceiveChatGuildMessage(ulong senderCharNo, string senderName, string message);

        //본인이 보낸 메가폰 수신 체크
        void ReceiveMegaphoneMessage(IAgent agent, ulong agentCharNo, string charName, List<string> messageList, int itemIndex);
        /// <summary>
        /// These agent overloads run when the player's own megaphone comes back; the ones without
        /// an agent carry other players' megaphones.
        /// </summary>
        void ReceiveMegaphoneNomalMessage(IAgent agent, ulong agentCharNo, string charName, string message, int itemIndex);
        void ReceiveMegaphoneHightMessage(IAgent agent, ulong agentCharNo, string charName, string message, int itemIndex, ushort channelIndex);
        void ReceiveMegaphoneMultiLineMessage(IAgent agent, ulong agentCharNo, string charName, List<string> messageList, int itemIndex);
        void ReceiveMegaphoneItemMessage(IAgent agent, ulong agentCharNo, string charName, string message, int itemIndex, NFeature.Item showItem);

        //타 유저에게 뿌려지는 메가폰 수신중 자신이 보낸사람은 필터링
        void ReceiveMegaphoneMessage(ulong agentCharNo, string charName, List<string> messageList, int itemIndex);
        /// <summary>
        /// Megaphones sent by the player themselves are filtered out before this overload is
        /// called.
        /// </summary>
        void ReceiveMegaphoneNomalMessage(ulong agentCharNo, string charName, string message, int itemIndex);
        void ReceiveMegaphoneHightMessage(ulong agentCharNo, string charName, string message, int itemIndex, ushort channelIndex);
        void ReceiveMegaphoneMultiLineMessage(ulong agentCharNo, string charName, List<string> messageList, int itemIndex);
        void ReceiveMegaphoneItemMessage(ulong agentCharNo, string charName, string message, int itemIndex, NFeature.Item showItem);

        void OnCustomizeShape(ushort bodyIndex, ushort earIndex, ushort faceIndex, ushort hairIndex, ushort hairColorIndex, ushort lensColorIndex);

        void OnNotify(string languageCode);
        void OnSkipTutorial(Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight);

        void OnHpPotionUseRate(Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight flyweight);
        void OnMpPotionUseRate(Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight flyweight);
        void CloseAutoPlayPopup();

        
        //투척아이템 ( 애네모네 / 텔레포트의 돌 )
        void OnUpdateItemTeleport(ushort itemIndex, bool cancel, ulong startTick, ulong endTick);

        void OnOpenFriendFollow(int remainTicket, int initRemainMin);
        /// <summary>
        /// errorCode is only meaningful when the follow failed.
        /// </summary>
        void OnFriendFollowResult(bool channelAway, uint errorCode);
        void OnUserSearchResult(bool success);
        void OnCompleteUserSearchView(Logic.NConfig.NickNameSearchUserView.Info info);
        void OnFriendFollowAway();
        void OnFriendFollowAlarm(uint type);

        //스킬 포인트 갱신
        void OnUpdateSkillPoint(int layerIndex, int point);
        
        //응원의 술잔 보상 갱신
        void OnCheerupReward();
        
        //게임 강퇴당했을때
        void OnDropout();
        
        //출석부 알림
        void OnAttendanceNotify(bool isShowNotify, System.DateTime lastAttendanceDate);

        //케릭터 설정 정보 변경 (ex> 목숨구하기, 펫알, 펫 뽑기연출 ... )
        void OnSetupCharacter(Logic.NFeature.NProperty.Setup.EFlag.Enum type, bool value);

        //스킬 쿨타임 캐쉬사용하여 갱신 
        void OnDecreaseIndividualCooltime(ushort skillIndex, int decreaseTimeLength);
        
        //지속형 스킬쿨타임 만료 (사령의군주)
        void OnRegistKeepSkillCooltime(ushort skillIndex);
        
        //펫 덱 버프 스킬 설정 (주인이 펫에 스킬설정했을 ,펫이 주인한테 스킬설정했을 때)
        void OnSetPetDeckBuffSkill(byte slotIndex, ushort skillIndex);

        //축복 정보 갱신
        void OnUpdateBlessing(bool changeGrade);

        /// <summary>
        /// index can be negative because it is a short; success tells whether the tutorial actually
        /// started.
        /// </summary>
        void OnStartSystemTutorial(short index, bool success);

        void OnGoldAppleNoitce(string languageCode, string charName, int itemIndex, bool isDelay);
        void OnEnterBeautyShopAck(bool success);
        
        //펫 덱 버프 스킬 설정 (주인이 펫에 세팅스킬설정했을 ,펫이 주인한테 세팅스킬설정했을 때)
        void OnSetPetDeckBuffSetSkill(byte slotIndex, ushort skillIndex);
        
        //펫 덱 버프 아이템 설정 (주인이 펫에 스킬설정했을 ,펫이 주인한테 스킬설정했을 때)
        void OnSetPetDeckBuffItem(byte slotIndex, ushort itemIndex);
        
        //펫 덱 피버 버프 설정
        void OnSetPetDeckFeverBuff(bool enable);

        //계정 제한 레벨 
        void OnUpdateAccountLimiter(Logic.NFeature.NProperty.AccountLimiter.EType type, int index);
        
        void OnPetActionNotify(int type, ushort dataIndex, string itemName);
        
        void OnFreeUseStamina(int beforeStamina, int afterStamina);
        void OnFreeUseStaminaFail(uint errorCode);
    }

    /// <summary>
    /// World events; OnSync covers action, movement, jump and skill sync.
    /// </summary>
    public interface IGameWorld
    {
        //sync action, move, jump, skill, etc...
        void OnSync();

        void OnEnter(IAgent agent);
        void OnLeave(IAgent agent);

        void OnAction();    
        /// <summary>
        /// Raised for a single agent when it takes damage or blocks.
        /// </summary>
        void OnAction(IAgent agent); //데미지 혹은 방어 시 불림 
        /// <summary>
        /// The debug overloads carry the raw action together with the tick and terrain position it
        /// was taken at.
        /// </summary>
        void OnActionDebug(Logic.NFeature.NProperty.Action action, ulong tick, ushort currentTerrainIndex, int currentPositionX, int currentPositionY);
        void OnActionDebug(IAgent agent, Logic.NFeature.NProperty.Action action, ulong tick, ushort currentTerrainIndex, int currentPositionX, int currentPositionY);

        void OnRevive();
        void OnWarp(Place.Flyweight place);

        //상태 변화 및 액션에 의한 형상 변화( ex> 지상->공중 변신)
        void OnChangeShape(IAgent agent);

        //액션에 의한 상태변화( ex> 쿨타임->정상 )
        void OnChangeStatus(IAgent agent);
        void OnPickStuff(IAgent agent);

        void OnChangeItemQuickSlot(byte slotIndex, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight);

        void OnTransfer();

        void OnRideEnter(IAgent agent, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight);
        void OnRideLeave(IAgent agent);

        void OnStartNavigateWorld(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld, Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld);
        /// <summary>
        /// arrive is false when navigation stopped before the destination; the other values give
        /// where the agent ended up.
        /// </summary>
        void OnFinishNavigateWorld(bool arrive, ushort worldIndex, ushort terrainIndex, int terrainOffset);

        void OnBroadcastAggro(Logic.NFeature.IAgent agent);

        void OnMultiBossGaugeOff();
        /// <summary>
        /// hpRatioList, hpIconList and monsterHandleList describe the same bosses and must keep
        /// matching order and length.
        /// </summary>
        void OnMultiBossGaugeOn(string portraitIcon, ulong maxHP, int maxHPCount, List<int> hpRatioList, List<string> hpIconList, List<uint> monsterHandleList);
        void OnSumHPGaugeOff();
        void OnSumHPGaugeOn(string portraitIcon, ulong maxHP, int maxHPCount, List<int> hpRatioList, List<string> hpIconList, Dictionary<ushort, long> dummyIndexTree);

        void OnFXInDummy(IAgent agent);

        void OnFXPlace(int fxIndex, int placeIndex, bool lookDirection, int positionZ);
        void OnFXPosition(int fxIndex, int x, int y, bool lookDirection, int positionZ);

        void OnBuyFeverBuff(Logic.NFeature.NProperty.FeverBuff.Data data);
        void OnUseFeverBuff();
        void OnChangeFeverBuffPoint();
        void OnWorldReady();
        
        //미르사용 ( 마스터다시 불러들이기 )
        void OnComebackMir(ulong tick, IAgent masterAgent, IAgent servantAgent);
        
        //미르사용 ( 마스터가 맞아서 사라졌을 ,없애버린 서번트를 되돌림 )
        void OnResetMir(ulong tick, IAgent masterAgent, IAgent servantAgent);
        
        //미르사용 ( 다크 보스 < - > 서번트 모습 동기화 ) 
        void OnChangeBaseServantMotion(ulong tick, IAgent masterAgent, IAgent servantAgent, ushort motionIndex);
    }

    /// <summary>
    /// Skill events; a failed use reports the server ack code instead of a flyweight.
    /// </summary>
    public interface IGameSkill
    {
        void OnUseSkill(IAgent agent, ushort skillIndex);
        void OnChangeQuickSlot(byte slotIndex, NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skillFlyweight);
        void OnBuy(NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight current);
        /// <summary>
        /// prev and current let a listener show the difference between skill levels before and
        /// after the upgrade.
        /// </summary>
        void OnUpgrade(NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prev, NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight current);
        void OnUseSkillFail(ushort skillIndex, Logic.NProtocol.Code.Ack ack);

        void OnReset();

        void OnUseImmortal(NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skillFlyweight, ushort terrainIndex, int terrainOffset, bool direction, ulong immortalEndTick);

        void OnAim(IAgent agent, ulong tick, ushort skillIndex, int angle);
        
        //미르사용 ( 마스터다시 불러들이기 )
        void OnComebackMir(IAgent masterAgent, IAgent servantAgent); 
    }

    /// <summary>
    /// Store events; error defaults to 0 for a successful crystal purchase.
    /// </summary>
    public interface IGameStore
    {
        void OnStoreOpen(int storeType, int storeIndex, int subTabIndex);
        void OnBuyItem(int itemIndex);
        void OnBuyItemFail();
        void OnCrystalItemBuy(bool success, uint error = 0);
    }

    public interface IGameThemaDungeon
    {
        void OnAcceptAway();
        void OnAccept();
        void OnWaitRoomOpen(bool privateRoom, ulong masterCharNo, int userCount, bool autoHunt);
        void OnRoomChange();
        void OnTimeExtend(uint startCountdownSec);
        void OnEnterMessage(string charName, int userCount);
        /// <summary>
        /// nextMasterCharNo is signed, unlike the other character numbers, and names the room
        /// master after someone leaves.
        /// </summary>
        void OnLeaveMessage(long nextMasterCharNo, string charName, int userCount);
        void OnChangeAutoHunt(bool autoHunt);
        void OnReturnPosition();
        void OnRefuse(string charName);
        void OnInvite(uint error, string charName);
        void OnInvited(ulong charNo, string charName, long themaDungeonNo, int themaDungeonIndex, int modeIndex, ushort localInfraIndex);
        void OnDungeonUISetting(bool visible);
        void OnMainUISetting(bool visible);
        /// <summary>
        /// The reader sits at dungeon data inside the packet, so implementations must read it in
        /// the order the server wrote it.
        /// </summary>
        void OnDungeonSerialize(NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight flyweight, int modeIndex, Swift.Infra.Network.Packet.Reader reader);
        void OnKillNotify(int count, int maxCount);
        void OnTimeLimitOpen(System.DateTime endTime);
        void OnShowDialog(int index);
        void OnDailyDungeonOpen();
        void OnDailyDungeonStart();
        void OnDailyDungeonStart(DateTime startTime, DateTime endTime);
        void OnDailyDungeonEnterBoss();
        void OnDailyDungeonClear(List<NFeature.NProperty.NThemaDungeon.DailyDungeon.Reward> rewardList);
        void OnDailyDungeonFail();
        void OnNetPyramidOpen();
        void OnNetPyramidUseEyeItem(NTable.NFlyweight.NThemaDungeon.NNetPyramid.EyeItem.Flyweight flyweight, uint userHandle);
        void OnNetPyramidChangePoint(int point);
        void OnNetPyramidAddPoint(int origin, int add, int result);
        void OnNetPyramidClear(int wave, int life, int point, int totalExp, int rewardType, int rewardGoldLeaf, int rewardItemIndex, int rewardItemStackCount, int rewardItemPeriodIndex);
        void OnNetPyramidDecrementLife(int origin, int decrement, int result);
        void OnNetPyramidSystemNotify(string languageCode);
        void OnNetPyramidWaveInfo(int wave, int duration);

        void OnQuestDungeonOpen();
        void OnTimeWarning();
        void OnMulungDojoOpen();
        void OnMulungDojoStart();
        void OnMulungDojoClear(int clearSeconds, int clearFloor, int rankingOrder);
        void OnMulungDojoSystemNotify(string languageCode);
        void OnMulungDojoTimeLimitOpen(System.DateTime endTime);
        void OnTimeOver(int clearSeconds, int clearFloor, int rankingOrder);
        void OnMulungDojoRoundEffect(byte index, int stageIndex);
        void OnMulungDojoEffect(byte index);
        void OnMulungDojoChangedFloor();
        void OnMulungDojoPotionCoolTime(System.DateTime StartTime, System.DateTime endTime);

        void OnQuizDungeonStart();
        void OnQuizDungeonFinish();
        void OnQuizDungeonMessage(string languageCode);
        void OnQuizDungeonQuestion(string languageCode, int remainCount);
        void OnQuizDungeonAnswer(string languageCode, bool answer, int remainUser, int totalUser);
        void OnQuizDungeonCounting(int value);
        void OnQuizDungeonReward(Logic.NFeature.EventReward.Reward reward);
        void OnQuizDungeonLeave();
        void OnQuizDungeonWaitLeave();
    }

    /// <summary>
    /// Purchase flow events keyed by orderNo; error defaults to 0 on success.
    /// </summary>
    public interface IPurchase
    {
        void OnApproval(long orderNo, string productCode, bool success);
        void OnPurchase(long orderNo, bool success);
        void OnReadPurchase(string publicKey, bool success, uint error = 0);
        void OnUpdateCash(long cash);
        void OnPurchaseCancel(long orderNo);
    }

    /// <summary>
    /// Inventory change events; the set callbacks carry no value, so listeners read the current
    /// amount themselves.
    /// </summary>
    public interface IGameTransaction
    {
        void OnInsertIntoBag(Item item);
        void OnRemoveFromBag(Item item);
        /// <summary>
        /// beforSetItemVehicle is the item that was in the slot before the change.
        /// </summary>
        void OnInsertIntoSuit(Item item, byte slotOffset, NTable.NFlyweight.NItem.Item.BinaryFlyweight beforSetItemVehicle);
        void OnRemoveFromSuit(Item item, byte slotOffset, NTable.NFlyweight.NItem.Item.BinaryFlyweight beforSetItemVehicle);
        void OnInsertIntoStorage(Item item);
        void OnRemoveFromStorage(Item item);
        /// <summary>
        /// totalStackCount is the stack size after adding addCount; the storage overloads carry no
        /// total.
        /// </summary>
        void OnStackItem(Item item, int addCount, int totalStackCount);
        void OnUnstackItem(Item item, int decCount, int totalStackCount);
        void OnStackStorageItem(Item item, int addCount);
        void OnUnstackStorageItem(Item item, int decCount);
        void OnSetMoney();
        void OnSetGoldLeaf();
        void OnSetCash();
        void OnSetStorageMoney();
        void OnInsertIntoPetDeck(Item item, byte offset);
        void OnRemoveFromPetDeck(Item item, byte offset);
        void OnInsertMail(long mailNo, long itemIndex, int itemCount, long money, int experience, int titleIndex, int messageIndex);
        void OnRemoveMail(long mailNo);
        void OnInsertIntoJewelDeck(Item item, byte page, byte offset);
        void OnRemoveFromJewelDeck();
        void OnSetCharacterCoin();
    }

    /// <summary>
    /// Totals for an upgrade run; seald, upgrade, downgrade and nothing count each outcome.
    /// </summary>
    public struct UpgradeResult
    {
        public ushort itemIndex;
        /// <summary>
        /// Seal level of the item.
        /// </summary>
        public int level; //날인레벨

        //addtitional : 추가 버프(날인[+16], 룰렛버프, 럭키데이버프)
        public bool additionalBonus;
        public bool luckyday;
        public bool safety;
        public bool protect;
        
        public int seald;
        public int upgrade;
        public int downgrade;
        public int nothing;
    }

    public enum RefreshNoticeType
    {
        None = 0,

        Refresh_Add = 1,
        Refresh_ReWrite = 2,
        Refresh_Delete = 3,
    }

    /// <summary>
    /// Report record for a gacha run; the Index fields repeat the digits of the matching Code
    /// fields.
    /// </summary>
    public struct ReportGacha
    {
        /// <summary>
        /// 보너스 적용여부
        /// </summary>
        public bool bonus;

        /// <summary>
        /// 가챠 종료 결과 총 개수
        /// </summary>
        public int totalCount;

        /// <summary>
        /// 가챠 사용 Code ex) I304
        /// </summary>
        public string useItemCode;

        /// <summary>
        /// 가챠 사용 Code에서 숫자만 추출 ex) 304 -> 소행성 초밥
        /// </summary>
        public ushort useItemIndex;

        /// <summary>
        /// 결과값 Code ex) I277
        /// </summary>
        public string resultItemCode;

        /// <summary>
        /// 결과값 Code에서 숫자만 추출 ex) 277 -> 소실된 티아라 스티커
        /// </summary>
        public ushort resultItemIndex;
        /// <summary>
        /// 결과 개수 + ex) 102
        /// </summary>
        public int drawCount;

        /// <summary>
        /// 우편으로 획득(6000개 제한, 300개씩증가)
        /// 11.3.25 추가건, 어뷰징 ㄴㄴ!
        /// </summary>
        public int stackCount;
    }

    /// <summary>
    /// Same layout as the gacha report but for random boxes, with no bonus flag.
    /// </summary>
    public struct ReportRandomBox
    {
        /// <summary>
        /// 박스 종료 결과 총 개수
        /// </summary>
        public int totalCount;

        /// <summary>
        /// 박스 사용 Code ex) I301
        /// </summary>
        public string useItemCode;

        /// <summary>
        /// 박스 사용 Code에서 숫자만 추출 ex) 301 -> 일상소라게박스
        /// </summary>
        public ushort useItemIndex;

        /// <summary>
        /// 결과값 Code ex) I112
        /// </summary>
        public string resultItemCode;

        /// <summary>
        /// 결과값 Code에서 숫자만 추출 ex) 112 -> 경험치 체력 물약
        /// </summary>
        public ushort resultItemIndex;

        /// <summary>
        /// 결과 개수 +
        /// </summary>
        public int drawCount;

        /// <summary>
        /// 우편으로 획득(6000개 제한, 300개씩증가)
        /// 11.3.25 추가건, 어뷰징 ㄴㄴ!
        /// </summary>
        public int stackCount;
    }

    /// <summary>
    /// One roulette result; ItemIndex is the number part of ItemCode.
    /// </summary>
    public struct ReportEventRoulette
    {
        /// <summary>
        /// 횟수 + ex) 1
        /// </summary>
        public int Count;

        /// <summary>
        /// 룰렛 인덱스 + ex) 1
        /// </summary>
        public int RouletteIndex;

        /// <summary>
        /// 결과 로드아이템 코드 ex) I1525
        /// </summary>
        public string ItemCode;

        /// <summary>
        /// 로드아이템 인덱스 + ex) 1525
        /// </summary>
        public int ItemIndex;

        /// <summary>
        /// 적립된 개수 + ex) 1
        /// </summary>
        public int StackCount;
    }

    public struct ReportGoldApple
    {
        /// <summary>
        /// 명예의 황금사과 종료 결과 총 개수
        /// </summary>
        public int totalCount;

        /// <summary>
        /// 명예의 황금사과 사용 Code ex) I308
        /// </summary>
        public string useItemCode;

        /// <summary>
        /// 명예의 황금사과 사용 Code에서 숫자만 추출 ex) 308 -> 명예의 황금사과
        /// </summary>
        public ushort useItemIndex;

        /// <summary>
        /// 결과값 Code ex) I1942
        /// </summary>
        public string resultItemCode;

        /// <summary>
        /// 결과값 Code에서 숫자만 추출 ex) 1942 -> {CD}물 | | Water
        /// </summary>
        public ushort resultItemIndex;

        /// <summary>
        /// 결과 개수 + ex) 102
        /// </summary>
        public int drawCount;

        /// <summary>
        /// 우편으로 획득(6000개 제한, 300개씩증가)
        /// 11.3.25 추가건, 어뷰징 ㄴㄴ!
        /// </summary>
        public int stackCount;
    }

    /// <summary>
    /// Count should equal SuccessCount plus FailCount.
    /// </summary>
    public struct ReportJewelCombine
    {
        /// <summary>
        /// 조합 시도한 보석 장비아이템 코드 ex) E342
        /// </summary>
        public string CommandItem;

        /// <summary>
        /// 조합 시도 횟수 + ex) 1
        /// </summary>
        public int Count;

        /// <summary>
        /// 조합 성공 횟수 + ex) 1
        /// </summary>
        public int SuccessCount;

        /// <summary>
        /// 조합 실패 횟수 + ex) 0
        /// </summary>
        public int FailCount;

        /// <summary>
        /// 결과물 코드 ex) E342
        /// </summary>
        public string ResultItemCode;

        /// <summary>
        /// 결과물 인덱스 + ex) 342
        /// </summary>
        public int ResultItemIndex;
    }

    public struct ReportJewelTransform
    {
        /// <summary>
        /// 결과물 코드 ex) E342
        /// </summary>
        public string ResultItemCode;

        /// <summary>
        /// 결과물 인덱스 + ex) 342
        /// </summary>
        public int ResultItemIndex;

        /// <summary>
        /// 가지고 있는 개수 + ex) 1
        /// </summary>
        public int StackCount;
    }
}
