/*
 * Receives game-operation events from the logic layer through Logic.NEvent.IGameOperate and turns
 * each one into UI work. Most callbacks first check which scene object exists on
 * NObject.Static.Instance (Lobby or Field) or whether a popup and its Control are open, and return
 * early otherwise. An event that arrives with no matching screen is therefore dropped. Message
 * text and message types come from the Language and SystemMessage tables by code, with default
 * codes as fallbacks. Several events only write values into popup controls or account stock and
 * then call a refresh function.
 */
using System.Collections.Generic;
using UnityEngine;
using UIBase;
using Logic.NPerform.NGame.NJoin;
using NGameObject;
using NObject = NGameObject.NObject;

namespace NGameProcess
{
    namespace NStatic
    {
        namespace NHandler
        {
            namespace NSwift
            {
                class GameOperate : Logic.NEvent.IGameOperate
                {
                    public GameOperate()
                    {
                    }

                    /// <summary>
                    /// The Lobby and Field checks are independent, so the notice goes to both when
                    /// both exist. The Operate_Notice entry supplies only the message type; the
                    /// text is the server's message as given.
                    /// </summary>
                    public void OnNotice(System.DateTime endTime, string message)
                    {
                        if (NObject.Static.Instance.Lobby != null)
                        {
                            ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Operate_Notice");
                            NGameProcess.NLobby.NFunction.NUI.SystemMessage.Notify(message, flyweight.MessageType.Flyweight);
                        }

                        if (NObject.Static.Instance.Field != null)
                        {
                            ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Operate_Notice");
                            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(message, flyweight.MessageType.Flyweight);
                        }
                    }


                    public void OnXignCodeSeed(string seed)
                    {
                        // The cookie derived from the seed is stored on CN_Activate.Cookie, and
                        // each new seed overwrites the previous cookie.
                        string cookie = NGameObject.NXigncode.XigncodeListener.GetCookie(seed);
                        CN_Activate.Cookie = cookie;
                    }

                    public void OnReadEventPackage(bool success)
                    {
                        // The event package view refreshes whatever value success has.
                        NFunction.EventPackage.Update();
                    }

                    public void OnUpdateCountLimit(int index, int count)
                    {
                        // The crystal charge list always refreshes first. The monthly charge popup
                        // then gets the first try at index and count, and the monthly battle popup
                        // the second. Because && short-circuits, the battle popup is not asked
                        // once the charge popup returns true. The event package view refreshes
                        // only when both return false.
                        NFunction.CristalCharge.RefreshList(false);
                        if (NFunction.MonthlyChargePopup.Update(index,count) == false && NFunction.MonthlyBattlePopup.Update(index, count) == false)
                            NFunction.EventPackage.Update();
                    }

                    /// <summary>
                    /// OnChoiceOnlineID runs these same Field steps under the same null checks.
                    /// </summary>
                    public void OnAssociation()
                    {
                        // 관계설정 성공 알림
                        NObject.Field field = NObject.Static.Instance.Field;
                        if (field != null)
                        {
                            // Field에서 관계설정 성공시 
                            NField.NFunction.AssociationPopup.LoginSuccess();
                            //  - 출석 이벤트 보상 팝업에서 보상 아직 받지 않았을 경우, 성장 도우미 활동 보상 받기 버튼 활성화
                            if (field.LaunchingEventReward != null && field.LaunchingEventReward.Control != null)
                                NField.NFunction.LaunchingEventReward.LoginSuccess();

                            //  - 데일리 퀘스트 팝업 갱신
                            if (field.Duty != null && field.Duty.Control != null && field.Duty.Control.EventDailyTask != null)
                                NField.NFunction.EventDuty.LoginSuccess();

                            //  - 복수캐릭터(메이플ID) 사용시 관계 설정 해제 버튼 제거
                            if (field.NewOption != null && field.NewOption.Control != null)
                            {
                                field.NewOption.Control.Info.BtnAssociation.Disable();
                                field.NewOption.Control.Info.BtnAssociationDisableObject.SetActive(true);
                            }
                        }
                    }

                    /// <summary>
                    /// Only the Field shows this failure. When only the Lobby exists, the error
                    /// code is dropped.
                    /// </summary>
                    public void OnAssociationFail(uint ErrorCode)
                    {
                        // 관계설정 실패 팝업 띄우기
                        if (NObject.Static.Instance.Field != null)
                            NField.NFunction.AssociationPopup.AssociationFail(ErrorCode);
                    }

                    public void OnAssociationClear()
                    {
                        // 관계설정 해제 성공시 커넥션 종료
                        if (NObject.Static.Instance.Field != null)
                            NField.NFunction.AssociationPopup.Logout();
                    }

                    /// <summary>
                    /// A clear failure reuses the same AssociationFail popup as a setting failure
                    /// and passes the server's code through unchanged.
                    /// </summary>
                    public void OnAssociationClearFail(uint ErrorCode)
                    {
                        // 관계설정 실패 팝업 띄우기
                        if (NObject.Static.Instance.Field != null)
                            NField.NFunction.AssociationPopup.AssociationFail(ErrorCode);
                    }

                    public void OnMapleIDList(List<string> listId)
                    {
                        //  OpenIDList 로 팝업 열고 닫기는 OnChoiceOnlineID 로
                        if (NObject.Static.Instance.Field != null)
                            NField.NFunction.AssociationPopup.OpenIDList(listId);
                    }

                    /// <summary>
                    /// Choosing one ID from the list counts as a successful association, so the
                    /// refresh steps of OnAssociation run here as well.
                    /// </summary>
                    public void OnChoiceOnlineID()
                    {
                        NObject.Field field = NObject.Static.Instance.Field;
                        if (field != null)
                        {
                            NField.NFunction.AssociationPopup.LoginSuccess();
                            if (field.LaunchingEventReward != null && field.LaunchingEventReward.Control != null)
                                NField.NFunction.LaunchingEventReward.LoginSuccess();

                            if (field.Duty != null && field.Duty.Control != null && field.Duty.Control.EventDailyTask != null)
                                NField.NFunction.EventDuty.LoginSuccess();

                            if (field.NewOption != null && field.NewOption.Control != null)
                            {
                                field.NewOption.Control.Info.BtnAssociation.Disable();
                                field.NewOption.Control.Info.BtnAssociationDisableObject.SetActive(true);
                            }
                        }
                    }

                    public void OnChoiceOnlineIDFail(uint ErrorCode)
                    {
                        // 관계설정 실패 팝업 띄우기
                        if (NObject.Static.Instance.Field != null)
                            NField.NFunction.AssociationPopup.AssociationFail(ErrorCode);
                    }

                    public void OnEventDutyUpdate(Logic.NFeature.NProperty.EventDuty.Task task)
                    {
                        if (task.Flyweight.Daily)
                        {
                        }
                    }

                    /// <summary>
                    /// errorCode 0 means success and uses the Coupon_Success text. Any other code
                    /// is formatted as upper-case hex with a 0x prefix, for example 26 becomes
                    /// "0x1A", and that string is used as the Language key. If the key has no
                    /// entry, both the key and the text fall back to Coupon_Fail.
                    /// </summary>
                    public void OnCouponResult(uint errorCode)
                    {
                        string errMsgKey = "Coupon_Success";
                        string title = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(errMsgKey);
                        if (errorCode != 0u)
                        {
                            errMsgKey = string.Format("0x{0}", errorCode.ToString("X"));
                            var langTable = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(errMsgKey);
                            if (langTable != null)
                            {
                                title = langTable.Msg.Value;
                            }
                            else
                            {
                                errMsgKey = "Coupon_Fail";
                                title = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(errMsgKey);
                            }
                        }

                        // The message type is looked up with whichever key survived above. A hex
                        // code that has language text but no SystemMessage entry therefore keeps
                        // its own text but takes its type from Coupon_Fail.
                        var flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode(errMsgKey);
                        if (flyweight == null)
                        {
                            errMsgKey = "Coupon_Fail";
                            flyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode(errMsgKey);
                        }

                        NObject.Field field = NObject.Static.Instance.Field;
                        // The table lookups above always run, but nothing is shown unless the
                        // Field's coupon popup is open.
                        if (field == null || field.CouponPopup == null || field.CouponPopup.Control == null)
                            return;

                        if (errorCode == 0u)
                        {
                            // On success the input view is hidden and the success view is shown
                            // inside the same popup.
                            field.CouponPopup.Control.InputPopup.SetActive(false);
                            field.CouponPopup.Control.SuccessPopup.SetActive(true);
                        }
                        else
                        {
                            // Field is known to be non-null here, so the Field notice always
                            // fires; the Lobby notice also fires if a Lobby exists. Afterwards the
                            // input text is cleared.
                            if (NObject.Static.Instance.Lobby != null)
                                NLobby.NFunction.NUI.SystemMessage.Notify(title, flyweight.MessageType.Flyweight);

                            if (NObject.Static.Instance.Field != null)
                                NField.NFunction.NUI.SystemMessage.Notify(title, flyweight.MessageType.Flyweight);

                            field.CouponPopup.Control.SetMessage(string.Empty);
                        }
                    }

                    public void OnBan(int subType)
                    {
                        // The text and the message type fall back separately. The text starts as
                        // the Ban_SubType_Default message and is replaced only if the subType key
                        // has language text. The type comes from the subType entry, or from the
                        // default entry if that is missing.
                        string key = "Ban_SubType_Default";
                        string useKorMsg = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(key);

                        // For example, subType 3 gives the key Ban_SubType_3, which is used for
                        // both the SystemMessage and the Language lookups. Only the Lobby shows
                        // the resulting notice.
                        key = string.Format("Ban_SubType_{0}", subType);
                        var messageInfo = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode(key);
                        if (messageInfo == null)
                            messageInfo = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Ban_SubType_Default");
                        var languageInfo = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(key);

                        if (languageInfo != null)
                        {
                            useKorMsg = languageInfo.Msg.Value;
                        }

                        if (NObject.Static.Instance.Lobby != null)
                        {
                            NLobby.NFunction.NUI.SystemMessage.Notify(useKorMsg, messageInfo.MessageType.Flyweight);
                        }
                    }

                    /// <summary>
                    /// Nothing is shown while localActive.Active is true. In the Lobby the time
                    /// left until KickTime is formatted into the notice text. In the Field the
                    /// whole record goes to Maintenance.ReserveNotify instead.
                    /// </summary>
                    public void OnShutDown(Logic.NFeature.GameServer.TLocalActive localActive)
                    {
                        if (localActive.Active == true)
                            return;

                        if (NObject.Static.Instance.Lobby != null)
                        {
                            var time = (localActive.KickTime - Swift.Infra.Clock.Static.ServerTime.LocalTime());
                            string strTime = string.Empty;
                            // Only the Minutes and Seconds parts of the TimeSpan are read, with
                            // Korean unit words. Example: 2 minutes 5 seconds left prints both
                            // parts, 40 seconds prints seconds only, and a KickTime already a few
                            // seconds past prints 0 seconds.
                            if (time.Minutes > 0)
                                strTime = time.Minutes + "분 " + time.Seconds + "초";
                            else if (time.Seconds < 0)
                                strTime = "0초";
                            else
                                strTime = time.Seconds + "초";

                            // The text is found by NoticeCode and needs a {0} placeholder for the
                            // formatted time to appear.
                            string msg = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(localActive.NoticeCode);
                            string messagePopup = string.Format(msg, strTime);
                            NLobby.NFunction.NUI.SystemMessage.Notify(messagePopup, ClientLogic.Table.NFlyweight.NMessage.MessageType.Static.Instance.Container.SearchCode("Alert"));
                        }
                        else if (NObject.Static.Instance.Field != null)
                            NField.NFunction.Maintenance.ReserveNotify(localActive);
                    }

                    public void OnHotTime()
                    {
                        NField.NFunction.NExpedition.Expedition.HotTimeListUpdate();
                    }

                    /// <summary>
                    /// The item's flyweight pair is read as an Item BinaryFlyweight, and its
                    /// Language code is resolved to text that becomes expireData.itemName.
                    /// </summary>
                    public void OnExpirePeriodItemNameSetting(Logic.NFeature.NExpirePeriod.ExpirePeriod.ExpireData expireData, Logic.NFeature.Item item)
                    {
                        var pair = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                        string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(pair.Language);
                        expireData.itemName = itemName;
                    }

                    public void OnLevelRewardOpen()
                    {
                        NField.NFunction.LevelRewardPopup.Open();
                    }

                    /// <summary>
                    /// Routes the update by eGroup to one popup on the Field: Normal to
                    /// LevelRewardPopup, Limited to LimitedLevelRewardPopup, the two LevelRewardNew
                    /// groups to their LevelRewardNewPopup instances, and LimitedHigh to
                    /// LevelRewardHighPopup. goldLeaf refreshes the item reward and crystal
                    /// refreshes the crystal reward; either, both or neither may be set. Any other
                    /// eGroup returns before the final money text and event package refresh.
                    /// </summary>
                    public void OnLevelReward(bool goldLeaf, bool crystal, Logic.NTable.NFlyweight.NLevelReward.LevelReward.Flyweight flyweight)
                    {
                        var field = NObject.Static.Instance.Field;
                        if (field == null)
                            return;

                        if (flyweight == null)
                            return;

                        // 신버전 여부
                        if (flyweight.eGroup == Logic.NTable.NFlyweight.NLevelReward.LevelReward.Flyweight.EGroup.Normal)
                        {
                            NObject.NField.NControl.LevelRewardPopup popup = field.LevelRewardPopup;
                            if (popup == null)
                                return;

                            if (goldLeaf == true)
                                NField.NFunction.LevelRewardPopup.UpdateLevelReward (popup);

                            if (crystal == true)
                                NField.NFunction.LevelRewardPopup.UpdateLevelCrystalReward (popup);

                            // 레벨보상 팝업에 돌 관련 체크 있음...
                            NStatic.NFunction.CombinedPackagePopup.UpdateMoneyText();
                            NStatic.NFunction.EventPackage.Update();
                        } else if (flyweight.eGroup == Logic.NTable.NFlyweight.NLevelReward.LevelReward.Flyweight.EGroup.Limited)
                        {
                            // A missing popup returns early in every branch, which also skips the
                            // closing refresh.
                            NObject.NField.NControl.LevelRewardPopup oldPopup = field.LimitedLevelRewardPopup;
                            if (oldPopup == null)
                                return;

                            if (goldLeaf == true)
                                NField.NFunction.LevelRewardPopup.UpdateLevelReward(oldPopup);

                            if (crystal == true)
                                NField.NFunction.LevelRewardPopup.UpdateLevelCrystalReward(oldPopup);
                        }
                        else if (flyweight.eGroup == Logic.NTable.NFlyweight.NLevelReward.LevelReward.Flyweight.EGroup.LimitedNew)
                        {
                            NObject.NField.NControl.LevelRewardNewPopup popup = field.LevelRewardNewPopup;
                            if (popup == null)
                                return;

                            if (goldLeaf == true)
                                NField.NFunction.LevelRewardNewPopup.UpdateLevelItemReward  (popup);

                            if (crystal == true)
                                NField.NFunction.LevelRewardNewPopup.UpdateLevelCrystalReward(popup);
                        }
                        else if (flyweight.eGroup == Logic.NTable.NFlyweight.NLevelReward.LevelReward.Flyweight.EGroup.LevelRewardNew_20170831)
                        {
                            NObject.NField.NControl.LevelRewardNewPopup popup = field.LevelRewardNewPopup_20170831;
                            if (popup == null)
                                return;

                            if (goldLeaf == true)
                                NField.NFunction.LevelRewardNewPopup.UpdateLevelItemReward(popup);

                            if (crystal == true)
                                NField.NFunction.LevelRewardNewPopup.UpdateLevelCrystalReward(popup);
                        }
                        else if (flyweight.eGroup == Logic.NTable.NFlyweight.NLevelReward.LevelReward.Flyweight.EGroup.LimitedHigh)
                        {
                            NObject.NField.NControl.LevelRewardHighPopup popup = field.LevelRewardHighPopup;
                            if (popup == null)
                                return;

                            if (goldLeaf == true)
                                NField.NFunction.LevelRewardHighPopup.UpdateLevelItemReward(popup);

                            if (crystal == true)
                                NField.NFunction.LevelRewardHighPopup.UpdateLevelCrystalReward(popup);
                        }
                        else
                            return;

                        // 레벨보상 팝업에 돌 관련 체크 있음...
                        NStatic.NFunction.CombinedPackagePopup.UpdateMoneyText();
                        NStatic.NFunction.EventPackage.Update();
                    }

                    public void OnReadEventRoulette(bool success)
                    {
                        // 필드가 아닌 로비에서 처리해야 할 경우... 이벤트 하나 만드세요.
                        if (NObject.Static.Instance.Field == null)
                            return;

                        // The roulette popup opens only after a successful read while in the
                        // Field.
                        if (success == false)
                            return;

                        NStatic.NFunction.ItemRoulettePopup.OpenInField();
                    }

                    public void OnEventRouletteResult(bool success, int eventIndex, int productIndex)
                    {
                        NObject.NStatic.Static staticObject = NObject.NStatic.Static.Instance;
                        if (staticObject == null
                            || staticObject.ItemRoulettePopup == null
                            || staticObject.ItemRoulettePopup.Control == null)
                            return;

                        // A failed spin closes the roulette popup instead of showing a result.
                        if (success == false)
                        {
                            NStatic.NFunction.ItemRoulettePopup.CloseItemRoulettePopup();
                            return;
                        }

                        // 테이블 등록된 룰렛 정보에서 보상 정보 뽑아서 변수에 설정
                        Logic.NTable.NDynamic.EventRoulette events = Logic.NTable.NDynamic.Static.Instance.EventRouletteContainer.Search(eventIndex);
                        if (events == null)
                            return;

                        Logic.NTable.NDynamic.EventRoulette.Product prod = null;
                        // An event or product index the table does not know returns before
                        // GetServerResponse is set, so the control keeps its earlier values.
                        if (events.ProductTree.TryGetValue(productIndex, out prod) == false)
                            return;

                        // The reward product, the response flag and the result index are all set
                        // before SetResultPopup runs.
                        staticObject.ItemRoulettePopup.Control.RewardProduct = prod;
                        staticObject.ItemRoulettePopup.Control.GetServerResponse = true;
                        staticObject.ItemRoulettePopup.Control.ResultTurnIndex = productIndex;
                        NStatic.NFunction.ItemRoulettePopup.SetResultPopup();
                    }

                    public void OnUpdateEventCountLimit(int index, int count)
                    {
                        // The event coin shop is refreshed only when the Field has it open with
                        // its Control.
                        NObject.Field field = NObject.Static.Instance.Field;
                        if (field == null || field.EventCoinShop == null || field.EventCoinShop.Control == null)
                            return;

                        NField.NFunction.NTransactionSet.NItemShop.EventCoinShop.RefreshEventShop();
                    }

                    public void OnMonthlyChargeOpen()
                    {
                        // This call uses the single bool form of Update, not the (index, count)
                        // form used in OnUpdateCountLimit.
                        NStatic.NFunction.MonthlyChargePopup.Update(true);
                    }
                    public void OnMonthlyBattleOpen()
                    {
                        NStatic.NFunction.MonthlyBattlePopup.Update(true);
                    }

                    public void OnResetAccountTimeRecord(Logic.NFeature.NProperty.TimeRecordAccount.EType type)
                    {
                        // Only a reset of the eventRoulette record shows a message; other types
                        // are ignored.
                        if (type == Logic.NFeature.NProperty.TimeRecordAccount.EType.eventRoulette)
                        {
                            NField.NFunction.NUI.SystemMessage.Notify("EventRouletteOpenMessage");
                        }
                    }

                    public void OnBurningCharacter(int eventIndex, long charNo)
                    {
                    }

                    public void OnWelcomeReward(int eventIndex, int rewardOffset)
                    {
                        // The Lobby and Field checks are separate, so the reward offset reaches
                        // every welcome-reward view that exists, possibly both.
                        NObject.Lobby lobby = NObject.Static.Instance.Lobby;
                        if (lobby != null && lobby.EventWelcomeRewardPopup != null)
                        {
                            NLobby.NFunction.EventWelcomeReward.OnWelcomeReward(rewardOffset);
                        }

                        NObject.Field field = NObject.Static.Instance.Field;
                        if (field != null && field.CombinedDutyPopup != null)
                        {
                            NField.NFunction.NCombinedDuty.NBase.NEvent.Attendance.WelcomeReward.OnWelcomeReward(rewardOffset);
                        }
                    }

                    public void OnEventDiceRun(int eventIndex, int dice, string rewardCode)
                    {
                        // A dice result is kept only if the dice popup is open and the event
                        // active at the current server time matches eventIndex. A result for an
                        // ended or different event is dropped.
                        NObject.NStatic.NControl.EventDicePopup popup = NObject.NStatic.Static.Instance.EventDicePopup;
                        if (popup == null || popup.Control == null)
                            return;
                        System.DateTime time = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                        var curEvent = Logic.NTable.NFlyweight.NEvent.Dice.Static.Instance.GetActive(time);
                        if (curEvent == null || curEvent.Index.Value != eventIndex)
                            return;
                        var ctrl = popup.Control;
                        // The dice value and reward code are stored on the control, and then the
                        // duty reward mark is refreshed.
                        ctrl.RunDice = dice;
                        ctrl.RunReward = rewardCode;
                        NField.NFunction.CombinedDuty.UpdateRewardMark();
                    }
                    public void OnEventDiceCycleReward(int eventIndex, int cycle, string rewardCode)
                    {
                        // This uses the same active-event check as OnEventDiceRun. It then updates
                        // the cycle reward view before showing the reward popup for rewardCode.
                        NObject.NStatic.NControl.EventDicePopup popup = NObject.NStatic.Static.Instance.EventDicePopup;
                        if (popup == null || popup.Control == null)
                            return;
                        System.DateTime time = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                        var curEvent = Logic.NTable.NFlyweight.NEvent.Dice.Static.Instance.GetActive(time);
                        if (curEvent == null || curEvent.Index.Value != eventIndex)
                            return;
                        NStatic.NFunction.EventDicePopup.UpdateCycleReward();
                        NStatic.NFunction.EventDicePopup.ShowRewardPopup(rewardCode);
                    }

                    public void OnEventDiceRewardInfo(int eventIndex, bool changeReward)
                    {
                        // Acts only when the reward set changed, and only when the popup's usable
                        // event and the event active at server time both match eventIndex.
                        if (!changeReward)
                            return;
                        var evt = NStatic.NFunction.EventDicePopup.GetUsableEvent();
                        if (evt == null || evt.Index.Value != eventIndex)
                            return;
                        System.DateTime time = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                        var curEvent = Logic.NTable.NFlyweight.NEvent.Dice.Static.Instance.GetActive(time);
                        if (curEvent == null || curEvent.Index.Value != eventIndex)
                            return;

                        NObject.Field field = NObject.Static.Instance.Field;
                        if (field != null && field.TutorialManager.IsFinish == false)
                            return; // 튜토리얼 끝난 후에 오픈해야함.

                        // An open popup is re-initialized with the event, and a missing one is
                        // opened. A popup object without a Control is left untouched.
                        NObject.NStatic.NControl.EventDicePopup popup = NObject.NStatic.Static.Instance.EventDicePopup;
                        if (popup != null) // 오픈 상태면
                        {
                            if (popup.Control != null)
                                NStatic.NFunction.EventDicePopup.Initialize(evt);
                        }
                        else
                            NStatic.NFunction.EventDicePopup.Open();
                    }

                    public void OnEventRockPaperScissorsInfo(int eventIndex, bool changeReward)
                    {
                        NObject.Field field = NObject.Static.Instance.Field;
                        // The reward info is refreshed whenever the Field's rock-paper-scissors
                        // popup is open with its Control.
                        if (field == null || field.EventRockPaperScissors == null || field.EventRockPaperScissors.Control == null)
                            return;

                        NField.NFunction.EventRockPaperScissors.SetRewardInfo();
                    }

                    public void OnEventPlayTimeInfo(int eventIndex, bool changeReward)
                    {
                        NObject.Field field = NObject.Static.Instance.Field;
                        // The reward info is refreshed whenever the Field's play-time popup is
                        // open with its Control.
                        if (field == null || field.EventPlayTime == null || field.EventPlayTime.Control == null)
                            return;

                        NField.NFunction.EventPlayTime.SetRewardInfo();
                    }

                    public void OnEventRockPaperScissorsRun(int eventIndex, int gameIndex, int winResult)
                    {
                        NObject.Field field = NObject.Static.Instance.Field;
                        if (field == null || field.EventRockPaperScissors == null || field.EventRockPaperScissors.Control == null)
                            return;

                        // winResult and the Finish state are stored before SetResult reads the
                        // stored hand type, so the result view sees the final state.
                        field.EventRockPaperScissors.GameResult = winResult;
                        field.EventRockPaperScissors.PlayGameType = (int)NGameObject.NObject.NField.NControl.EventRockPaperScissors.EPlayGameType.Finish;
                        NField.NFunction.EventRockPaperScissors.SetResult(field.EventRockPaperScissors.HandType);
                    }

                    public void OnEventPlayTimeGetReward(int eventIndex, int minute)
                    {
                        NObject.Field field = NObject.Static.Instance.Field;
                        if (field == null || field.EventPlayTime == null)
                            return;
                        // A missing stock entry for this event returns early and leaves everything
                        // unchanged.
                        var stock = Logic.Static.Entity.Account.AccountLimiter.Search(Logic.NFeature.NProperty.AccountLimiter.EType.playTimeEvent, eventIndex);
                        if (stock == null)
                            return;
                        // value holds the minutes as seconds (for example, minute 30 gives 1800),
                        // key holds the minutes, and RunTime is stamped with the current server
                        // time. IsGetReward is cleared before the reward info refreshes.
                        stock.value = minute*60;
                        stock.key = minute;
                        stock.RunTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                        field.EventPlayTime.IsGetReward = false;
                        NField.NFunction.EventPlayTime.SetRewardInfo();
                    }
                }
            }
        }
    }
}
