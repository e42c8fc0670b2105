/*
 * Drives the mini dungeon screens: the entry popup with its info and continue views, the
 * in-dungeon HUD with its revive and result popups, and the in-game buff purchase popup. Every
 * method is static and reads shared state from two places: Static.Instance.Field for the loaded UI
 * objects, and Logic.Static.Entity for the user's bag, account cash and mini dungeon property.
 * Opening the info view runs a fixed sequence of fillers (info, play time, buff booster, monster
 * set, ticket), and these rely on OpenInfo having checked the field, popup and control first.
 * Refresh methods later re-run only the ticket or cash checks. Close methods unload an object
 * through the resource loader and clear its Field slot, so later calls return at their null guard.
 */
using System;
using UnityEngine;
using NGameObject.NObject;

namespace NGameProcess.NField.NFunction.NMiniDungeon
{
    /// <summary>
    /// Holds no fields of its own. Callers must load the matching popup or control before calling
    /// the fillers and refreshers that read it without null checks.
    /// </summary>
    public class MiniDungeon
    {
        //[Default] Open
        public static void OnMiniDungeonPopupOpen(bool open)
        {
            // The flag picks the view: true fills and shows the info view, false shows the
            // continue view. Both paths return quietly if the field, popup or control is missing.
            if (open)
            {
                OpenInfo();
            }
            else
            {
                OpenNewContinuePopup();
            }
        }

        /// <summary>
        /// Checks the field, the popup and its control before doing anything. The SetNew fillers
        /// called below read the same chain without their own checks and depend on this gate.
        /// </summary>
        static void OpenInfo()
        {
            Field pField = Static.Instance.Field;
            if (null == pField)
                return;
            if (null == pField.NewMiniDungeonPopup)
                return;

            NGameObject.NControl.NewMiniDungeonPopup pControl = pField.NewMiniDungeonPopup.Control;
            if (null == pControl)
                return;

            // Only one of the two views is visible at a time; OpenNewContinuePopup flips the same
            // pair the other way.
            pControl.InfoPopup.gameObject.SetActive(true);
            pControl.ContinuePopup.gameObject.SetActive(false);

            // The fillers run in this order on every open. Each one reads its own tables and the
            // current user state, so reopening rebuilds the whole view.
            SetNewInfo();
            SetNewPlayTime();
            SetNewBuffBooster();
            SetNewMonsterSet();
            SetNewTicket();
        }

        /// <summary>
        /// Shows the current account cash and closes the buy confirm, cash shortfall and ticket
        /// shortfall sub-popups, so a reopened view never starts with one of them still up.
        /// </summary>
        static void SetNewInfo()
        {
            ClientLogic.Table.NFlyweight.NLanguage.Language.Static Language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;

            Field pField = Static.Instance.Field;
            NGameObject.NControl.NewMiniDungeonPopup pControl = pField.NewMiniDungeonPopup.Control;
            Logic.NFeature.User User = Logic.Static.Entity.User;

            pControl.InfoPopup.Info.TextCash2.SetText(Logic.Static.Entity.Account.Cash);

            pControl.InfoPopup.BuyConfirmPopup.gameObject.SetActive(false);
            pControl.InfoPopup.CashNotEnoughPopup.gameObject.SetActive(false);
            pControl.InfoPopup.TicketNotEnoughPopup.gameObject.SetActive(false);
        }

        /// <summary>
        /// Fills each play time slot from the play time table. A slot is greyed out when its ticket
        /// cost exceeds the tickets the user can spend, which counts both bag tickets and charged
        /// remaining tickets.
        /// </summary>
        static void SetNewPlayTime()
        {
            Field pField = Static.Instance.Field;
            NGameObject.NControl.NewMiniDungeonPopup pControl = pField.NewMiniDungeonPopup.Control;
            NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewPlayTime pList = pControl.InfoPopup.PlayTime;

            Swift.Infra.NFlyweight.Container<Logic.NTable.NFlyweight.NMiniDungeon.PlayTime.Flyweight> PlayTimeContainer = Logic.NTable.NFlyweight.NMiniDungeon.PlayTime.Static.Instance.Container;

            #region 미니던전 티켓의 개수 설정

            // 가지고 있는 미니던전 아이템에서 갯수를 받아 온다.
            int inventoryTicketCount = 0;
            // Sums stack counts over every bag item whose flyweight has a ticket of the mini
            // dungeon type; items without ticket data are skipped. For example, stacks of 4 and 2
            // give 6.
            foreach (var item in Logic.Static.Entity.User.Bag.ItemTree)
            {
                var itemFly = item.Value;

                // 미니던전 티켓이 아닌 녀석들은 넘어간다.
                if (itemFly.Base.Flyweight.Ticket.Null || itemFly.Base.Flyweight.Ticket.TicketType != Logic.NTable.NFlyweight.NItem.Item.BinaryTicket.ETicketType.MiniDungeon)
                    continue;

                inventoryTicketCount += itemFly.Normal.StackCount;
            }

            Logic.NFeature.User user = Logic.Static.Entity.User;

            // The spendable total is bag tickets plus charged tickets and is not capped here: 6 in
            // the bag and 2 charged give 8.
            int totalTicket = inventoryTicketCount + user.Property.MiniDungeon.RemainTicket;

            #endregion


            // If the popup has no play time list, the slots are left untouched, although the
            // ticket total above is still computed.
            if (null != pList.PlayTimeList)
            {

                #region 미니 던전 플레이타임별 갯수 및 금액 설정
                foreach (Swift.Infra.NFlyweight.AFlyweight PlayTime in PlayTimeContainer)
                {
                    Logic.NTable.NFlyweight.NMiniDungeon.PlayTime.Flyweight flyweight = PlayTime as Logic.NTable.NFlyweight.NMiniDungeon.PlayTime.Flyweight;
                    ClientLogic.Table.NFlyweight.NMiniDungeon.PlayTime.Flyweight clientFlyweight = flyweight.pair as ClientLogic.Table.NFlyweight.NMiniDungeon.PlayTime.Flyweight;

                    // Table indices start at 1, so index 1 maps to slot 0. Only a null slot is
                    // skipped, so the slot list must be at least as long as the largest table
                    // index.
                    int nIndex = flyweight.Index.Value - 1;

                    if (null != pList.PlayTimeList[nIndex])
                    {
                        // 이미지는 Client Data 를 사용
                        pList.PlayTimeList[nIndex].ClientFlyweight = clientFlyweight;

                        //그외의 기능들은 LogicData를 사용
                        pList.PlayTimeList[nIndex].Flyweight = flyweight;
                        // The icon comes from the client-side pair; play minutes and cost come
                        // from the logic row.
                        pList.PlayTimeList[nIndex].SetIconSprite(clientFlyweight.IconName.Value);
                        pList.PlayTimeList[nIndex].SetTextPlayTime(flyweight.PlayMin.Value);
                        pList.PlayTimeList[nIndex].SetTextCost(flyweight.Cost.Value);

                        // Every slot is reset to its unselected look (Basic on, Active off) before
                        // the affordability check, so a previous selection does not survive a
                        // reopen.
                        pList.PlayTimeList[nIndex].Basic.SetActive(true);
                        pList.PlayTimeList[nIndex].Active.SetActive(false);

                        // With 8 tickets available, a row costing 5 stays enabled, while a row
                        // costing 10 gets its DisableObject shown.
                        if (flyweight.Cost.Value > totalTicket)
                        {
                            pList.PlayTimeList[nIndex].DisableObject.SetActive(true);
                        }
                        else
                        {
                            pList.PlayTimeList[nIndex].DisableObject.SetActive(false);
                        }

                        // A new select handler is attached each time the view is filled, replacing
                        // any earlier one.
                        pList.PlayTimeList[nIndex].Handler = new NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NPlayTime.NewBtnSelect();
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Builds the buff booster list. For each client booster row it sets the icon, cost texts
        /// and description, and greys out buffs the account cash cannot pay for.
        /// </summary>
        static void SetNewBuffBooster()
        {
            ClientLogic.Table.NFlyweight.NLanguage.Language.Static Language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;

            Field pField = Static.Instance.Field;
            NGameObject.NControl.NewMiniDungeonPopup pControl = pField.NewMiniDungeonPopup.Control;
            NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewBuffBooster pList = pControl.InfoPopup.BuffBooster;

            var BuffBoosterContainers = ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.Static.Instance.IndexContainer;

            // Without a buff list nothing is reset or filled.
            if (null != pList.BuffList)
            {
                // Clearing both selected totals means the list opens with nothing chosen in either
                // pricing mode.
                pList.selectBuffCost = 0;
                pList.selectBuffHotTimeCost = 0;

                var BuffBoosterContainerTree = BuffBoosterContainers;

                foreach (var it in BuffBoosterContainerTree)
                {
                    var clientBuffBoosterFly = it.Value;
                    // The buff row is reached through the logic row's buff code pair. Its process
                    // elements supply the option text written below.
                    var buffFly = clientBuffBoosterFly.Logic.BuffCode.pair as ClientLogic.Table.NFlyweight.NBattle.Buff.BinaryFlyweight;

                    // Booster indices are 1-based like the play time table: index 3 fills slot 2.
                    int nIndex = clientBuffBoosterFly.Index - 1;

                    if (null != pList.BuffList[nIndex])
                    {
                        #region Refresh Options

                        pList.BuffList[nIndex].ClientBuffBoosterFly = clientBuffBoosterFly;

                        pList.BuffList[nIndex].SetIconSprite(clientBuffBoosterFly.BigIconName);
                        
                        pList.BuffList[nIndex].SetTextCashCost(clientBuffBoosterFly.Logic.Cost);
                        // Both cost texts are set from the same logic Cost value. The check below
                        // compares the item's HotTimeCost and Cost properties.
                        pList.BuffList[nIndex].SetTextCashHotTimeCost(clientBuffBoosterFly.Logic.Cost);

                        // 핫타임에 있고 처리할 캐쉬가 부족하면 버튼을 활성화
                        int CnHotTimeId = 4008;
                        // When the hot-time table holds id 4008, the hot-time price is checked
                        // against cash; otherwise the normal price is. With cash 100, a price of
                        // 150 shows the DisableObject and a price of 80 hides it.
                        if (Logic.Static.HotTime.ValueTree.ContainsKey(CnHotTimeId))
                        {
                            if (pList.BuffList[nIndex].HotTimeCost > Logic.Static.Entity.Account.Cash)
                            {
                                pList.BuffList[nIndex].DisableObject.SetActive(true);
                            }
                            else
                            {
                                pList.BuffList[nIndex].DisableObject.SetActive(false);
                            }
                        }
                        else
                        {
                            if (pList.BuffList[nIndex].Cost > Logic.Static.Entity.Account.Cash)
                            {
                                pList.BuffList[nIndex].DisableObject.SetActive(true);
                            }
                            else
                            {
                                pList.BuffList[nIndex].DisableObject.SetActive(false);
                            }
                        }

                        #endregion


                        // Walks the buff's process elements until NewWriteOption formats one.
                        // Elements after the first match are not read. If none match, the
                        // description text keeps whatever it held before.
                        foreach (var processFly in buffFly.Logic.ProcesssElements)
                        {
                            if (NewWriteOption(processFly.Option, pList.BuffList[nIndex], null, clientBuffBoosterFly))
                                break;
                        }

                        pList.BuffList[nIndex].Handler = new NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NBuffBooster.NewBtnItemSelect();
                    }
                }
            }
        }

        /// <summary>
        /// Formats one option into a buff item's description and reports whether it did. It checks
        /// the integer, percent, permill and boolean lists in that order and stops at the first
        /// usable entry. The text goes into whichever of the two list items is non-null; each
        /// caller passes one item and leaves the other null.
        /// </summary>
        static bool NewWriteOption(Logic.NTable.NSubFlyweight.Option optionFlyweight, NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewBuffBoosterItem listItem, NGameObject.NControl.NMiniDungeonInGameBuyBuffPopoup.BuffBoosterItem listItem2, ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight clientBuffBoosterFly)
        {

            ClientLogic.Table.NFlyweight.NLanguage.Language.Static Language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;

            var OptionLabelContainer = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;

            // The message for MainDesc is used as a composite format string, and the formatted
            // option value fills its {0} placeholder.
            string ItemName = Language.GetMessage(clientBuffBoosterFly.MainDesc);

            foreach (var integer in optionFlyweight.IntegerList)
            {
                var value = integer.Value;
                // Zero values are skipped, so the first non-zero integer entry with a label row
                // wins.
                if (0 == value)
                    continue;

                // The list position is cast to the integer option enum, and the enum's name is the
                // code looked up in the option label table. An entry with no label row is skipped
                // rather than failing.
                var type = (Logic.NTable.NSubFlyweight.Option.Type.EInteger)integer.Index;
                var optionFly = OptionLabelContainer.SearchCode(type.ToString());

                if (optionFly == null)
                    continue;

                // The label row's UINumberFormat value holds the strategy that turns the raw
                // number into display text for this option type.
                NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy formatStrategy = optionFly.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;

                string resultString = formatStrategy.GetConvertValue(type, value);

                if (null != listItem)
                {
                    listItem.TextDesc = String.Format(ItemName, resultString);
                }

                if (null != listItem2)
                {
                    listItem2.TextDesc = String.Format(ItemName, resultString);
                }

                // Returning true at the first formatted entry makes the caller stop scanning later
                // process elements.
                return true;
            }

            foreach (var percent in optionFlyweight.PercentList)
            {
                var value = percent.Value;
                // Percent values are tested and formatted by their RawValue, not by the wrapper.
                if (0 == value.RawValue)
                    continue;

                var type = (Logic.NTable.NSubFlyweight.Option.Type.EPercent)percent.Index;
                var optionFly = OptionLabelContainer.SearchCode(type.ToString());

                if (optionFly == null)
                    continue;

                NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy formatStrategy = optionFly.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;

                string resultString = formatStrategy.GetConvertValue(type, value.RawValue);

                if (null != listItem)
                {
                    listItem.TextDesc = String.Format(ItemName, resultString);
                }

                if (null != listItem2)
                {
                    listItem2.TextDesc = String.Format(ItemName, resultString);
                }

                return true;
            }

            // Permill entries follow the same rule as percent entries: zero raw values and
            // unlabeled types are skipped, and the first usable entry is formatted.
            foreach (var permill in optionFlyweight.PermillList)
            {
                var value = permill.Value;
                if (0 == value.RawValue)
                    continue;

                var type = (Logic.NTable.NSubFlyweight.Option.Type.EPermill)permill.Index;
                var optionFly = OptionLabelContainer.SearchCode(type.ToString());

                if (optionFly == null)
                    continue;

                NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy formatStrategy = optionFly.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;

                string resultString = formatStrategy.GetConvertValue(type, value.RawValue);

                if (null != listItem)
                {
                    listItem.TextDesc = String.Format(ItemName, resultString);
                }

                if (null != listItem2)
                {
                    listItem2.TextDesc = String.Format(ItemName, resultString);
                }

                return true;
            }

            // Boolean entries are not filtered by value. Any entry whose type has a label row is
            // used, and the label text itself goes into the description.
            foreach (var boolean in optionFlyweight.BooleanList)
            {
                var type = (Logic.NTable.NSubFlyweight.Option.Type.EBoolean)boolean.Index;
                var optionFly = OptionLabelContainer.SearchCode(type.ToString());

                if (optionFly == null)
                    continue;
                string resultString = optionFly.Label.Value;

                if (null != listItem)
                {
                    listItem.TextDesc = String.Format(ItemName, resultString);
                }

                if (null != listItem2)
                {
                    listItem2.TextDesc = String.Format(ItemName, resultString);
                }

                return true;
            }
            // False tells the caller this element produced no text, so it moves on to the next
            // element.
            return false;
        }

        /// <summary>
        /// Fills the monster set preview with one list item per dummy pair. It then scrolls so the
        /// middle pair is in view and enables an arrow button only where there is a pair to move
        /// to.
        /// </summary>
        static void SetNewMonsterSet()
        {
            ClientLogic.Table.NFlyweight.NLanguage.Language.Static Language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;

            Field pField = Static.Instance.Field;
            NGameObject.NControl.NewMiniDungeonPopup pControl = pField.NewMiniDungeonPopup.Control;
            NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewMonsterSet pList = pControl.InfoPopup.MonsterSet;

            pList.BtnLeft.Handler = new NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NMonsterSet.NewBtnLeft();
            pList.BtnRight.Handler = new NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NMonsterSet.NewBtnRight();

            // 몬스터셋 Flyweight
            var MonsterSetFly = Logic.NTable.NFlyweight.NMiniDungeon.MonsterSet.Static.Instance.Container.SearchIndex(pField.NewMiniDungeonPopup.MonsterSetFlyIndex);

            // Preview UI에 표시할 몬스터 팩 다운
            var DummyList = MonsterSetFly.Dummys;

            // 리스트 SelectedListIndex 수정, 왼, 오 버튼 활성화.
            int SelectListIndex = DummyList.Count / 2;
            // The middle pair is selected first: 5 pairs give index 2, 4 pairs also give 2, and 1
            // pair gives 0.
            pList.SelectMonsterSetListIndex = SelectListIndex; 

            // Both buttons start disabled and are re-enabled below only when a neighbor exists.
            pList.BtnLeft.SetState(false, true);
            pList.BtnRight.SetState(false, true);

            // The left button is enabled only while at least one set lies before the middle one.
            if (0 < SelectListIndex)
            {
                pList.BtnLeft.SetState(true, true);
            }
            // Right is enabled when a pair follows the selected one: with 5 pairs and index 2, 5 >
            // 3 so it turns on. With 1 pair and index 0, neither button is enabled.
            if (DummyList.Count > SelectListIndex + 1)
            {
                pList.BtnRight.SetState(true, true);
            }

            //Preview 
            UIBase.NObject.NList.UIListItem item = null;
            // ItemWidth ends up as the default width of the last item added, and the initial
            // scroll multiplies it by the selected index, so the items are treated as equal width.
            // With no pairs it stays 0 and the list is not moved.
            float ItemWidth = 0;
            int ListIndex = 0;

            foreach (Logic.NTable.NFlyweight.NMiniDungeon.MonsterSet.Flyweight.Dummy Dummy in DummyList)
            {
                // Items are added without repositioning; ResetPosition and Sort after the loop lay
                // them out once.
                item = pList.MonsterList.Add(new UIBase.NComponent.NList.ListItem(), false);
                NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewMonsterSetItem MonsterItem = item as NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewMonsterSetItem;
                ItemWidth = MonsterItem.DefaultSize.x;

                #region Dummy A
                // The portrait box is the back sprite's size divided by the preview scale, with
                // the portrait's local y offset added to the height. A sprite 200 wide at scale 2
                // gives a box 100 wide.
                float PortraitSpriteBoxWidth = MonsterItem.PortraitDummyABackSprite.Sprite.width / pControl.InfoPopup.MonsterSet.PreviewScale.x;
                float PortraitSpriteBoxHeight = (MonsterItem.PortraitDummyABackSprite.Sprite.height + MonsterItem.PortraitDummyA.transform.localPosition.y) / pControl.InfoPopup.MonsterSet.PreviewScale.y;

                // List index and dummy set index share one running counter that starts at 0.
                MonsterItem.ListIndex = ListIndex++;
                MonsterItem.DummySetIndex = MonsterItem.ListIndex;
                MonsterItem.Flyweight = MonsterSetFly;

                var dummaydataA = Dummy.CodeA.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;

                #region 액터 사이즈
                int nActorWidth = dummaydataA.Logic.Monster.Actor.Width;
                int nActorHeight = dummaydataA.Logic.Monster.Actor.Height;
                #endregion
                #region 스케일
                Vector3 ResultActorScale = new Vector3(1f,1f,0);

                // The preview scale is applied only when the actor is strictly smaller than the
                // box in both directions; otherwise the actor is attached at scale (1,1,0). In a
                // 100 by 120 box, an 80 by 90 actor gets the preview scale, but an actor 100 wide
                // does not.
                if (PortraitSpriteBoxWidth > nActorWidth && PortraitSpriteBoxHeight > nActorHeight)
                {
                    ResultActorScale = pControl.InfoPopup.MonsterSet.PreviewScale;
                }
                #endregion




                Common.AttachNpcOnUI(dummaydataA, true, MonsterItem.PortraitDummyA, MonsterItem.PortraitDummyBBackSprite.Sprite.gameObject, ResultActorScale);

                var NameStringA = Language.GetMessage(dummaydataA.Language);

                // The level is read from CodeA's logic-side monster; the name comes from the
                // client-side language key.
                MonsterItem.TextLevelDummyA.SetText(Dummy.CodeA.Monster.Level);
                MonsterItem.TextNameDummyA.SetText(NameStringA);

                #endregion

                #region Dummy B
                var dummaydataB = Dummy.CodeB.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;

                #region 액터 사이즈
                 // Dummy B is tested against the box measured for Dummy A, so both portraits in a
                 // pair share the same limits.
                 nActorWidth = dummaydataB.Logic.Monster.Actor.Width;
                 nActorHeight = dummaydataB.Logic.Monster.Actor.Height;
                #endregion
                #region 스케일
                ResultActorScale = new Vector3(1f, 1f, 0);

                if (PortraitSpriteBoxWidth > nActorWidth && PortraitSpriteBoxHeight > nActorHeight)
                {
                    ResultActorScale = pControl.InfoPopup.MonsterSet.PreviewScale;
                }
                #endregion


                Common.AttachNpcOnUI(dummaydataB, true, MonsterItem.PortraitDummyB, MonsterItem.PortraitDummyBBackSprite.Sprite.gameObject, ResultActorScale);

                var NameStringB = Language.GetMessage(dummaydataB.Language);

                MonsterItem.TextLevelDummyB.SetText(Dummy.CodeB.Monster.Level);
                MonsterItem.TextNameDummyB.SetText(NameStringB);
                #endregion
            }


            // Layout is rebuilt after all items exist, so positions are final before the scroll
            // offset is applied.
            pList.MonsterList.ResetPosition();
            pList.MonsterList.Sort();

            float value = pList.MonsterList.ScrollView.transform.localPosition.x;
            float distanceForFirstSetting = ItemWidth * SelectListIndex;

            float prognosis = value + distanceForFirstSetting;

            // Spring motion is stopped before the move so the view stays at the offset. Moving
            // left by ItemWidth times the selected index brings that item to the start: a width of
            // 150 with index 2 moves 300 units.
            pList.MonsterList.ScrollView.DisableSpring();
            pList.MonsterList.ScrollView.MoveRelative(new Vector2(-distanceForFirstSetting, 0));
        }

        /// <summary>
        /// Shows ticket counts and the initial charge time. Bag tickets are capped at 999 for
        /// display. Charged tickets appear as up to three icons plus an overflow label. The charge
        /// time is split into hours and minutes.
        /// </summary>
        static void SetNewTicket()
        {
            ClientLogic.Table.NFlyweight.NLanguage.Language.Static Language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;

            Field pField = Static.Instance.Field;
            NGameObject.NControl.NewMiniDungeonPopup pControl = pField.NewMiniDungeonPopup.Control;
            var pList = pControl.InfoPopup.Ticket;

            Logic.NFeature.User user = Logic.Static.Entity.User;

            // 가지고 있는 미니던전 아이템에서 갯수를 받아 온다.
            int inventoryTicketCount = 0;
            foreach (var item in Logic.Static.Entity.User.Bag.ItemTree)
            {
                var itemFly = item.Value;

                // 미니던전 티켓이 아닌 녀석들은 넘어간다.
                if (itemFly.Base.Flyweight.Ticket.Null || itemFly.Base.Flyweight.Ticket.TicketType != Logic.NTable.NFlyweight.NItem.Item.BinaryTicket.ETicketType.MiniDungeon)
                    continue;

                inventoryTicketCount += itemFly.Normal.StackCount;
            }

            // The stored count is set before the display cap, so with 1200 tickets the list keeps
            // 1200 while the text shows 999.
            pList.InventoryTicketCount = inventoryTicketCount;

            if (999 < inventoryTicketCount)
                inventoryTicketCount = 999;

            pList.TextInventoryTicketCount.SetText(inventoryTicketCount.ToString());


            // 현재 가지고 있는 충전식 미니던전 티켓의 갯수 정보 설정

            int nRemainTicket = user.Property.MiniDungeon.RemainTicket;

            // Charged tickets are also stored uncapped; only the icons and the text below treat 3
            // as the cap.
            pList.RemainTicketCount = nRemainTicket;

            if (3 < nRemainTicket)  // 티켓의 최대치는 3개. 3개 이상이면 최대치를 뛰어넘었는지 또는 기차 티켓을 소모했는지이다.
            {
                pList.TextRemainTicketPlusObject.SetActive(true);
                // Anything above 3 is shown as a plus count, so 5 charged tickets show "+2". At 3
                // or fewer, this object is not touched here.
                pList.TextRemainTicketPlus.SetText("+" + (nRemainTicket - 3));
            }

            if (null != pList.ChargingTicketList)
            {
                // Icons are lit left to right up to the smaller of remaining and 3. With 2
                // remaining, slots 0 and 1 turn on and every later slot turns off.
                int count = nRemainTicket > 3 ? 3 : nRemainTicket;
                var ChargingTicketList = pList.ChargingTicketList;

                for (int i = 0; i < ChargingTicketList.Count; ++i)
                {
                    if (i <= count - 1)
                        ChargingTicketList[i].TicketOnOff(true);
                    else
                        ChargingTicketList[i].TicketOnOff(false);
                }
            }

            // 초기 충전 제한 시간의 정보를 설정
            int hour = pField.NewMiniDungeonPopup.InitRemainTime / 60;
            // The initial remaining time is split by division and remainder by 60: 135 gives 2 and
            // 15. Each number is shown followed by its localized unit text.
            int minute = pField.NewMiniDungeonPopup.InitRemainTime % 60;
            string hourText = Language.GetMessage("MiniDungeonPopup_Hour");
            string minuteText = Language.GetMessage("MiniDungeonPopup_Min");
            string result = hour.ToString() + hourText + " " + minute.ToString() + minuteText;

            pList.TextInitRemainTime.SetText(result);

            // A timer object built from the same initial time is attached to the info view's game
            // object together with the remain-timer handler type.
            var coInitRemainTimer = new NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewInitRemainTimer(pField.NewMiniDungeonPopup.InitRemainTime);
            NBase.ALogicObjectComponent2<NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewInitRemainTimer>.Combine<NGameProcess.NField.NHandler.NMonoBehaviour.NUI.NMiniDungeon.NewInitRemainTimer>(pControl.InfoPopup.Info.gameObject, coInitRemainTimer, null);
        }


        //[Default] Continue
        static void OpenNewContinuePopup()
        {
            // Returns without changes if the field, popup or control is missing, matching the
            // guard in OpenInfo.
            Field pField = Static.Instance.Field;
            if (null == pField)
                return;
            if (null == pField.NewMiniDungeonPopup)
                return;

            NGameObject.NControl.NewMiniDungeonPopup pControl = pField.NewMiniDungeonPopup.Control;
            if (null == pControl)
                return;

            pControl.InfoPopup.gameObject.SetActive(false);
            pControl.ContinuePopup.gameObject.SetActive(true);

            // Registers the cancel button on the back-button stack while the continue view is
            // shown.
            NGameObject.NControl.StackBackButton.Push(pControl.ContinuePopup.BtnCancel);
        }



        // Old version of OnNewMiniDungeonPopupClose.
        public static void OnMiniDungeonPopupClose()
        {
            // Unloads the popup through the resource loader and clears the field slot; a second
            // call finds null and returns.
            Field pField = Static.Instance.Field;
            if (pField.MiniDungeonPopup == null)
                return;

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MiniDungeonPopup>.Unload(pField.MiniDungeonPopup);
            pField.MiniDungeonPopup = null;
        }

        // Old version of OnNewMiniDungeonClose.
        public static void OnMiniDungeonClose()
        {
            Field pField = Static.Instance.Field;
            if (pField.MiniDungeon == null)
                return;

            // The revive and result popups are each hidden before unloading, but only if they
            // exist.
            if (null != pField.MiniDungeon.Control)
            {
                if (null != pField.MiniDungeon.Control.RevivePopup)
                    pField.MiniDungeon.Control.RevivePopup.gameObject.SetActive(false);

                if (null != pField.MiniDungeon.Control.ResultPopup)
                    pField.MiniDungeon.Control.ResultPopup.gameObject.SetActive(false);
            }

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MiniDungeon>.Unload(pField.MiniDungeon);
            pField.MiniDungeon = null;
        }

        //신버전
        public static void OnNewMiniDungeonPopupClose()
        {
            // Uses the same unload-and-clear pattern for the new entry popup.
            Field pField = Static.Instance.Field;
            if (pField.NewMiniDungeonPopup == null)
                return;

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NewMiniDungeonPopup>.Unload(pField.NewMiniDungeonPopup);
            pField.NewMiniDungeonPopup = null;
        }



        //[New] Open
        public static void OnNewMiniDungeonOpen()
        {
            // Sets up the in-dungeon HUD once the new mini dungeon control is loaded. It wires the
            // popup handlers, opens revive or result as the state requires, then fills buff icons,
            // remaining time, kill count, money and exp.
            if (null == Static.Instance.Field)
                return;

            if (null == Static.Instance.Field.NewMiniDungeon)
                return;

            NGameObject.NControl.NewMiniDungeon pControl = Static.Instance.Field.NewMiniDungeon.Control;
            if (null == pControl)
                return;

            // Handlers are attached on every open, replacing earlier ones.
            pControl.RevivePopup.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NMiniDungeon.NRevivePopup.NewConfirm();
            pControl.RevivePopup.BuffFreezerItemUseButton.Handler = new NGameProcess.NField.NHandler.NControl.NMiniDungeon.NRevivePopup.NewBuffFreezerCheck();
            pControl.ResultPopup.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NMiniDungeon.NResultPopup.NewConfirm();
            pControl.ResultPopup.Tab.Link(new NGameProcess.NField.NHandler.NControl.NMiniDungeon.NResultPopup.ChangeTab());


            Logic.NFeature.User User = Logic.Static.Entity.User;
            // The user's paired field object is taken as an Agent so its death state can be read.
            NGameObject.NObject.NField.Agent EntityAgent = User.Pair as NGameObject.NObject.NField.Agent;
            
            #region 사망 했을 때

            #region 리바이브 오픈
            // For a dead player, the exit popup is closed first, then the revive popup is opened
            // and pushed on the control stack.
            if (EntityAgent.ActionNew.IsDead)
            {
                OnMiniDungeonExitClose();
                pControl.RevivePopup.Open();
                NGameObject.NControl.StackControl.Push(pControl.RevivePopup);
            }
            #endregion

            #endregion

            #region 생존 했을 때
            #region 결과창
            // Zero or negative remaining seconds means time is up, and the result popup is filled
            // at once. This check is separate from the death check, so both popups can open in the
            // same call.
            if (0 >= User.Property.MiniDungeon.RemainSec)
            {
                OnNewResult();   
            }
            #endregion
            #endregion

            // Info Popup 버프 아이콘 오픈
            // SmallIconName 으로 이미지 파일을 받아 옴.

            //미니던전 오픈 초기에 가지고 있는 버프를 화면에 셋팅
            foreach (var Button in pControl.Info.BuffList)
            {
                // All buff slots are hidden first, so slots from an earlier open do not stay
                // visible.
                Button.gameObject.SetActive(false);
            }

            int spriteCount = 0;

            var FlyweightTree = User.Property.MiniDungeon.buffBoosterFlyList;

            foreach (var flyweight in FlyweightTree)
            {
                var clientFly = flyweight.pair as ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight;

                // Slots are filled in list order from 0, so the HUD needs at least as many slots
                // as active buffs.
                pControl.Info.BuffList[spriteCount].gameObject.SetActive(true);
                pControl.Info.BuffList[spriteCount].SetSprite(clientFly.SmallIconName);

                spriteCount++;
            }

            #region 남은 플레이 타임 표시
            //미니던전 플레이 타임을 받아 오면, 분과 초로 나누어 표시한다
            int min = User.Property.MiniDungeon.RemainSec / 60;
            // 125 seconds give 2 and 5. The minute text shows 2, and the "0#" format pads the
            // seconds to "05".
            int sec = User.Property.MiniDungeon.RemainSec % 60;

			string sMinFormat = String.Format("{0}"   , min);	
					
			// {0:0#} : 정수 형변환과 동시에 2미만 숫자에 0을 합성한다.				
			string sSecFormat = String.Format("{0:0#}", sec);

            pControl.Info.TextRemainMin.SetText(sMinFormat);
            pControl.Info.TextRemainSec.SetText(sSecFormat);

            #endregion

            #region 잡은 몬스터 카운트

            int eliminateMonsterCount = 0;

            Logic.NFeature.NProperty.MiniDungeon.Collection collection = User.Property.MiniDungeon.collection;

            // 전체 몬스터 카운트를 합친다.
            foreach (var Tree in collection.CountTree)
            {
                // The kill count is the sum of every per-monster count in the collection: 3 and 4
                // give 7.
                eliminateMonsterCount += Tree.Value;
            }

            pControl.Info.TextKillCount.SetText(eliminateMonsterCount);

            #endregion

            #region 획득한 골드

            // The gold and exp shown on the HUD add the buff share to the base amount.
            int resultMonsterMoney = collection.Money + collection.MoneyBuff;
            pControl.Info.TextGainMoney.SetText(resultMonsterMoney);

            #endregion

            #region 획득한 경험치
            int resultMonsterExp = collection.Exp + collection.ExpBuff;
            pControl.Info.TextGainExp.SetText(resultMonsterExp);

            #endregion
        }



        //[New] Close
        public static void OnNewMiniDungeonClose()
        {
            Field pField = Static.Instance.Field;
            if (pField.NewMiniDungeon == null)
                return;

            if (null != pField.NewMiniDungeon.Control)
            {
                if (null != pField.NewMiniDungeon.Control.RevivePopup)
                    pField.NewMiniDungeon.Control.RevivePopup.gameObject.SetActive(false);

                if (null != pField.NewMiniDungeon.Control.ResultPopup)
                    pField.NewMiniDungeon.Control.ResultPopup.gameObject.SetActive(false);
            }

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NewMiniDungeon>.Unload(pField.NewMiniDungeon);
            pField.NewMiniDungeon = null;
        }
        

        //[New] Result
        public static void OnNewResult()
        {
            // Fills and shows the result popup from the user's mini dungeon collection and best
            // score tree. The exit popup is closed first. The new mini dungeon control and its
            // result popup are read without checks and must exist.
            OnMiniDungeonExitClose();

            // 1. 미니던전 처치한 몬스터 값

            Logic.NFeature.User User = Logic.Static.Entity.User;

            #region 잡은 몬스터 합산 값을 Result 에 표시

            int eliminateMonsterCount = 0;

            Logic.NFeature.NProperty.MiniDungeon.Collection collection = User.Property.MiniDungeon.collection;


            foreach (var Tree in collection.CountTree)
            {
                eliminateMonsterCount += Tree.Value;
            }
            #endregion

            var resultpopup = Static.Instance.Field.NewMiniDungeon.Control.ResultPopup;

            // Result 팝업을 오픈한다.
            resultpopup.gameObject.SetActive(true);
            // Registers the confirm button on the back-button stack while the result is shown.
            NGameObject.NControl.StackBackButton.Push(resultpopup.BtnConfirm);

            #region 킬카운트

            string color = eliminateMonsterCount.ToString();

            // 최고 기록을 경신할 경우 글씨색을 변경한다.
            if (collection.ChangeBestScoreMonsterKillCount)
            {
                // A new best kill count gets the highlight color tag prefixed; otherwise the plain
                // number is shown.
                color = "[0066ff]" + eliminateMonsterCount.ToString();
            }


            resultpopup.TextKillCount.SetText(color);
            #endregion

            #region 획득 경험치

            // 획득한 경험치
            string exp = String.Format("{0:n0}", collection.Exp);

            // 획득한 경험치(버프)
            string Buffexp = String.Format("{0:n0}", collection.ExpBuff);

            // Base and buff amounts use the "n0" format, which adds group separators and no
            // decimals (12345 becomes 12,345 under a culture using commas). They are then joined
            // with color tags, the buff part in parentheses after the base.
            string result_experience = "[626262]" + exp + "[5e1b00](+" + Buffexp + ")";


            // 및 기록 경신시의 글씨 변경
            if (collection.ChangeBestScoreMonsterExperience || collection.ChangeBestScoreMonsterBuffExperience)
            {
                // If either the base or the buff exp set a new best, both parts switch to the
                // highlight tag.
                result_experience = "[0066ff]" + exp + "[0066ff](+" + Buffexp + ")";
            }
            resultpopup.TextExp.SetText(result_experience);
            #endregion
            #region 획득 골드

            // 획득한 골드
            string money = String.Format("{0:n0}", collection.Money);

            // 획득한 골드(버프)
            string buffmoney = String.Format("{0:n0}", collection.MoneyBuff);

            string result_money = "[626262]" + money + "[5e1b00](+" + buffmoney + ")";

            // 및 기록 경신시의 글씨 변경
            if (collection.ChangeBestScoreMonsterMoney || collection.ChangeBestScoreMonsterBuffMoney)
            {
                // Gold follows the same rule: a new best in base or buff money highlights both
                // parts.
                result_money = "[0066ff]" + money + "[0066ff](+" + buffmoney + ")";
            }

            resultpopup.TextMoney.SetText(result_money);
            #endregion
            #region 획득 데미지

            string damage = collection.TotalDamage.ToString();

            // Damage uses plain ToString without grouping and is highlighted only when it is a new
            // best.
            if (collection.ChangeBestScoreMonsterTotalDamage)
            {
                damage = "[0066ff]" + collection.TotalDamage.ToString();
            }

            resultpopup.TextDamage.SetText(damage);
            #endregion
            #region 사망 횟수
            resultpopup.TextDeadCount.SetText(collection.DeadCount);
            #endregion
            #region 획득한 기어와 그 수량

            //[0] = A세트, [1] = B세트, [2] = C세트
            foreach (var pair in collection.ItemCountTree)
            {
                // Each gear set slot is indexed by its key cast to int. It is hidden first and
                // shown with its count only when the value is non-zero, so a slot whose count is
                // now zero is cleared.
                resultpopup.ItemIconList[(int)pair.Key].SetActive(false);
                resultpopup.ItemCountList[(int)pair.Key].gameObject.SetActive(false);

                if (0 != pair.Value)
                {
                    resultpopup.ItemIconList[(int)pair.Key].SetActive(true);
                    resultpopup.ItemCountList[(int)pair.Key].gameObject.SetActive(true);
                    resultpopup.ItemCountList[(int)pair.Key].SetText(pair.Value);
                }
            }

            #endregion

            // 플레이 타임 정보를 셋팅한다. (Flyweight 정보중 PlayMin 를 사용한다.)

            int index = 0;

            // Best record rows are assigned in table order starting at 0, so BestRecordList needs
            // one row per play time entry.
            Swift.Infra.NFlyweight.Container<Logic.NTable.NFlyweight.NMiniDungeon.PlayTime.Flyweight> PlayTimeContainer = Logic.NTable.NFlyweight.NMiniDungeon.PlayTime.Static.Instance.Container;
            foreach (Swift.Infra.NFlyweight.AFlyweight PlayTime in PlayTimeContainer)
            {
                Logic.NTable.NFlyweight.NMiniDungeon.PlayTime.Flyweight flyweight = PlayTime as Logic.NTable.NFlyweight.NMiniDungeon.PlayTime.Flyweight;
                ClientLogic.Table.NFlyweight.NMiniDungeon.PlayTime.Flyweight clientFlyweight = flyweight.pair as ClientLogic.Table.NFlyweight.NMiniDungeon.PlayTime.Flyweight;
                // The row's key in seconds is play minutes times 60. For example, 30 minutes give
                // 1800, which is matched against the best score keys below.
                resultpopup.BestRecordList[index].TypeSecond = (flyweight.PlayMin.Value) * 60;
                resultpopup.BestRecordList[index].ColorCode = clientFlyweight.PlayTimeColor02.Value;

                // Each best cell starts as the row's color code followed by 0; that value stays
                // when no best score exists for the play time.
                string colorCode = resultpopup.BestRecordList[index].ColorCode + 0;

                resultpopup.BestRecordList[index].TextBestKillCount.SetText(colorCode);
                resultpopup.BestRecordList[index].TextBestExp.SetText(colorCode);
                resultpopup.BestRecordList[index].TextBestMoney.SetText(colorCode);
                resultpopup.BestRecordList[index].TextBestDamage.SetText(colorCode);
                index++;
            }

            ClientLogic.Table.NFlyweight.NLanguage.Language.Static language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
            string hourText = language.GetMessage("MiniDungeonPopup_Hour");
            string minText = language.GetMessage("MiniDungeonPopup_Min");

            #region 최고 기록표
            // For every best score, the row whose TypeSecond equals the key is updated. Scores
            // with no matching row are ignored.
            foreach (var flyweightkeyvalue in User.Property.MiniDungeon.BestScoreTree)
            {
                for (int i = 0; i < resultpopup.BestRecordList.Count; i++)
                {
                    if (flyweightkeyvalue.Key == resultpopup.BestRecordList[i].TypeSecond)
                    {
                        #region 몇 분짜리인지 변경 
                        if (flyweightkeyvalue.Value.Type > 0)
                        {
                            // Type is read as seconds: 5400 gives hour 1 and minute 30. Only one
                            // unit is shown, hours when there is at least one, so 5400 shows 1
                            // with the hour text and 1800 shows 30 with the minute text.
                            int hour = flyweightkeyvalue.Value.Type / 60 / 60;
                            int min = (flyweightkeyvalue.Value.Type / 60) % 60;

                            if (hour > 0)
                            {
                                resultpopup.BestRecordList[i].TextTitleTime.SetText(hour.ToString() + hourText);
                            }
                            else
                            {
                                resultpopup.BestRecordList[i].TextTitleTime.SetText(min.ToString() + minText);
                            }
                        }
                        #endregion

                        string killCount = resultpopup.BestRecordList[i].ColorCode + flyweightkeyvalue.Value.MonsterKillCount.ToString();
                        // Best exp and gold cells show base plus buff combined, unlike the
                        // current-run lines above, which show them apart.
                        string exp2 = resultpopup.BestRecordList[i].ColorCode + (flyweightkeyvalue.Value.Experience + flyweightkeyvalue.Value.BuffExperience).ToString();
                        string money2 = resultpopup.BestRecordList[i].ColorCode + (flyweightkeyvalue.Value.Money + flyweightkeyvalue.Value.BuffMoney).ToString();
                        string bestDamage = resultpopup.BestRecordList[i].ColorCode + flyweightkeyvalue.Value.TotalDamage.ToString();

                        // BestScore 갱신시 효과
                        if (flyweightkeyvalue.Key == User.Property.MiniDungeon.PlayTotalSec)
                        {
                            // Only the row whose key equals PlayTotalSec (the play time just
                            // finished) can be highlighted, and only for the stats flagged as a
                            // new best in this run.
                            if (collection.ChangeBestScoreMonsterKillCount)
                                killCount = "[0066ff]" + flyweightkeyvalue.Value.MonsterKillCount.ToString();

                            if (collection.ChangeBestScoreMonsterExperience || collection.ChangeBestScoreMonsterBuffExperience)
                                exp2 = "[0066ff]" + (flyweightkeyvalue.Value.Experience + flyweightkeyvalue.Value.BuffExperience).ToString();

                            if (collection.ChangeBestScoreMonsterMoney || collection.ChangeBestScoreMonsterBuffMoney)
                                money2 = "[0066ff]" + (flyweightkeyvalue.Value.Money + flyweightkeyvalue.Value.BuffMoney).ToString();

                            if (collection.ChangeBestScoreMonsterTotalDamage)
                                bestDamage = "[0066ff]" + flyweightkeyvalue.Value.TotalDamage.ToString();
                        }

                        resultpopup.BestRecordList[i].TextBestKillCount.SetText(killCount);
                        resultpopup.BestRecordList[i].TextBestExp.SetText(exp2);
                        resultpopup.BestRecordList[i].TextBestMoney.SetText(money2);
                        resultpopup.BestRecordList[i].TextBestDamage.SetText(bestDamage);
                    }
                }
            }

            #endregion

            // 탭의 기본 상태는 RecordTab 이다.
            resultpopup.Tab.Change(0);

        }


        /// <summary>
        /// Unloads the exit popup and clears its slot. The null guard lets OnNewMiniDungeonOpen and
        /// OnNewResult call it whether or not the popup is loaded.
        /// </summary>
        public static void OnMiniDungeonExitClose()
        {
            Field pField = Static.Instance.Field;
            if (pField.MiniDungeonExitPopup == null)
                return;

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MiniDungeonExitPopup>.Unload(pField.MiniDungeonExitPopup);
            pField.MiniDungeonExitPopup = null;
        }

        public static void OnMiniDungeonRevivePopupClose()
        {
            // Hides the revive popup and restarts the play time event with the current remaining
            // seconds. The event and the effect run only when the control exists.
            Logic.NFeature.User User = Logic.Static.Entity.User;

            Field pField = Static.Instance.Field;
            if (pField.NewMiniDungeon == null)
                return;

            if (null != pField.NewMiniDungeon.Control)
            {
                if (null != pField.NewMiniDungeon.Control.RevivePopup)
                    pField.NewMiniDungeon.Control.RevivePopup.gameObject.SetActive(false);

                Logic.NEvent.Static.GameMiniDungeon.OnPlayTimeStart(User.Property.MiniDungeon.RemainSec);

                NGameProcess.NField.NFunction.NEliteDungeon.EliteEffect.PlayAnim(0);    // 미니던전은 이제 추가 스테이지 등이 없으니 0 인자값을 넣으면 무조건 재생한다.
            }
        }

        /// <summary>
        /// Rechecks ticket affordability after the ticket count changes, and does nothing unless
        /// the entry popup and its control are loaded. It updates the bag ticket text and the play
        /// time rows but leaves the charged ticket icons alone.
        /// </summary>
        public static void RefreshMiniDungeonPopupTicketCount()
        {
            Field pField = Static.Instance.Field;
            if (pField != null && null != pField.NewMiniDungeonPopup)
            {
                if (null != pField.NewMiniDungeonPopup.Control)
                {
                    ClientLogic.Table.NFlyweight.NLanguage.Language.Static Language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;

                    NGameObject.NControl.NewMiniDungeonPopup pControl = pField.NewMiniDungeonPopup.Control;
                    Logic.NFeature.User User = Logic.Static.Entity.User;
                    var pList = pControl.InfoPopup.Ticket;

                    // 가지고 있는 미니던전 아이템에서 갯수를 받아 온다.
                    int inventoryTicketCount = 0;
                    foreach (var item in Logic.Static.Entity.User.Bag.ItemTree)
                    {
                        var itemFly = item.Value;

                        // 미니던전 티켓이 아닌 녀석들은 넘어간다.
                        if (itemFly.Base.Flyweight.Ticket.Null || itemFly.Base.Flyweight.Ticket.TicketType != Logic.NTable.NFlyweight.NItem.Item.BinaryTicket.ETicketType.MiniDungeon)
                            continue;

                        inventoryTicketCount += itemFly.Normal.StackCount;
                    }

                    pList.InventoryTicketCount = inventoryTicketCount;

                    if (999 < inventoryTicketCount)
                        inventoryTicketCount = 999;

                    pList.TextInventoryTicketCount.SetText(inventoryTicketCount.ToString());

                    #region 미니 던전 플레이타임별 갯수 및 금액 설정
                    NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewPlayTime pList2 = pControl.InfoPopup.PlayTime;

                    if (null != pList2.PlayTimeList)
                    {
                        Swift.Infra.NFlyweight.Container<Logic.NTable.NFlyweight.NMiniDungeon.PlayTime.Flyweight> PlayTimeContainer = Logic.NTable.NFlyweight.NMiniDungeon.PlayTime.Static.Instance.Container;

                        // Unlike SetNewPlayTime, this total uses the count after the 999 display
                        // cap.
                        int totalTicket = inventoryTicketCount + User.Property.MiniDungeon.RemainTicket;

                        foreach (Swift.Infra.NFlyweight.AFlyweight PlayTime in PlayTimeContainer)
                        {
                            Logic.NTable.NFlyweight.NMiniDungeon.PlayTime.Flyweight flyweight = PlayTime as Logic.NTable.NFlyweight.NMiniDungeon.PlayTime.Flyweight;
                            ClientLogic.Table.NFlyweight.NMiniDungeon.PlayTime.Flyweight clientFlyweight = flyweight.pair as ClientLogic.Table.NFlyweight.NMiniDungeon.PlayTime.Flyweight;

                            int nIndex = flyweight.Index.Value - 1;

                            if (null != pList2.PlayTimeList[nIndex])
                            {

                                // Only unaffordable rows are reset to their unselected look.
                                // Affordable rows keep their current selection state and just lose
                                // the DisableObject.
                                if (flyweight.Cost.Value > totalTicket)
                                {
                                    pList2.PlayTimeList[nIndex].DisableObject.SetActive(true);
                                    pList2.PlayTimeList[nIndex].Basic.SetActive(true);
                                    pList2.PlayTimeList[nIndex].Active.SetActive(false);
                                }
                                else
                                {
                                    pList2.PlayTimeList[nIndex].DisableObject.SetActive(false);
                                }
                            }
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Re-runs the buff booster cash checks without rebuilding icons or text. It reads the
        /// entry popup and its control without checks, so both must be loaded.
        /// </summary>
        public static void RefreshCashBuffList()
        {
            ClientLogic.Table.NFlyweight.NLanguage.Language.Static Language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;

            Field pField = Static.Instance.Field;
            NGameObject.NControl.NewMiniDungeonPopup pControl = pField.NewMiniDungeonPopup.Control;
            NGameObject.NControl.NMiniDungeonPopup.NInfoPopup.NewBuffBooster pList = pControl.InfoPopup.BuffBooster;

            var BuffBoosterContainers = ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.Static.Instance.IndexContainer;

            if (null != pList.BuffList)
            {
                pList.selectBuffCost = 0;
                pList.selectBuffHotTimeCost = 0;

                var BuffBoosterContainerTree = BuffBoosterContainers;

                foreach (var it in BuffBoosterContainerTree)
                {
                    var clientBuffBoosterFly = it.Value;
                    var buffFly = clientBuffBoosterFly.Logic.BuffCode.pair as ClientLogic.Table.NFlyweight.NBattle.Buff.BinaryFlyweight;

                    int nIndex = clientBuffBoosterFly.Index - 1;

                    if (null != pList.BuffList[nIndex])
                    {
                        #region Refresh Options

                                 // Each item is reset with SetState(false, true) before the cash
                                 // check decides its DisableObject.
                                 pList.BuffList[nIndex].SetState(false, true);

                                 // 핫타임에 있고 처리할 캐쉬가 부족하면 버튼을 활성화
                                 int CnHotTimeId = 4008;
                                 if (Logic.Static.HotTime.ValueTree.ContainsKey(CnHotTimeId))
                                 {
                                     if (pList.BuffList[nIndex].HotTimeCost > Logic.Static.Entity.Account.Cash)
                                     {
                                         pList.BuffList[nIndex].DisableObject.SetActive(true);
                                     }
                                     else
                                     {
                                         pList.BuffList[nIndex].DisableObject.SetActive(false);
                                     }
                                 }
                                 else
                                 {
                                     if (pList.BuffList[nIndex].Cost > Logic.Static.Entity.Account.Cash)
                                     {
                                         pList.BuffList[nIndex].DisableObject.SetActive(true);
                                     }
                                     else
                                     {
                                         pList.BuffList[nIndex].DisableObject.SetActive(false);
                                     }
                                 }

                        #endregion
                    }
                }
            }
        }

        /// <summary>
        /// Fills the in-game buff purchase popup in two passes. The first pass marks buffs the user
        /// already has as applying and hides their other states. The second pass fills every slot's
        /// icon, costs and description, and runs the cash check only on slots not marked applying.
        /// </summary>
        public static void SetMiniDungeonInGameBuyBuffPopupBuffList()
        {
            ClientLogic.Table.NFlyweight.NLanguage.Language.Static Language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;

            Field pField = Static.Instance.Field;
            NGameObject.NControl.MiniDungeonInGameBuyBuffPopup pControl = pField.MiniDungeonInGameBuyBuffPopup.Control;
            Logic.NFeature.User User = Logic.Static.Entity.User;

            var BuffBoosterContainers = ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.Static.Instance.IndexContainer;

            if (null != pControl.BuffList)
            {
                // 적용중인 버프들을 Index 를 확인하여 색칠한다.

                foreach (var flyweight in User.Property.MiniDungeon.buffBoosterFlyList)
                {
                    var FlyClient = flyweight.pair as ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight;

                    // The active buff's client pair gives its 1-based index, so index 4 marks slot
                    // 3.
                    int nIndex = FlyClient.Index - 1;

                    if (null != pControl.BuffList[nIndex])
                    {
                        pControl.BuffList[nIndex].ApplyingObject.SetActive(true);

                        pControl.BuffList[nIndex].DisableObject.SetActive(false);
                        pControl.BuffList[nIndex].Active.SetActive(false);
                        pControl.BuffList[nIndex].Basic.SetActive(false);
                    }
                }

                // 비활성 갱신 
                pControl.selectBuffCost = 0;
                pControl.selectBuffHotTimeCost = 0;

                var BuffBoosterContainerTree = BuffBoosterContainers;

                foreach (var it in BuffBoosterContainerTree)
                {
                    var clientBuffBoosterFly = it.Value;
                    var buffFly = clientBuffBoosterFly.Logic.BuffCode.pair as ClientLogic.Table.NFlyweight.NBattle.Buff.BinaryFlyweight;

                    int nIndex = clientBuffBoosterFly.Index - 1;

                    if (null != pControl.BuffList[nIndex])
                    {
                        #region Refresh Options

                                // Every slot gets its icon, costs and description, applying ones
                                // included; only the cash check below skips applying slots.
                                pControl.BuffList[nIndex].ClientBuffBoosterFly = clientBuffBoosterFly;

                                pControl.BuffList[nIndex].SetIconSprite(clientBuffBoosterFly.BigIconName);

                                pControl.BuffList[nIndex].SetTextCashCost(clientBuffBoosterFly.Logic.Cost);
                                pControl.BuffList[nIndex].SetTextCashHotTimeCost(clientBuffBoosterFly.Logic.Cost);

                                // 해당 버프가 적용중이 아니라면
                                if (!pControl.BuffList[nIndex].ApplyingObject.activeSelf)
                                {
                                    // 핫타임에 있고 처리할 캐쉬가 부족하면 버튼을 활성화
                                    int CnHotTimeId = 4008;
                                    if (Logic.Static.HotTime.ValueTree.ContainsKey(CnHotTimeId))
                                    {
                                        if (pControl.BuffList[nIndex].HotTimeCost > Logic.Static.Entity.Account.Cash)
                                        {
                                            pControl.BuffList[nIndex].DisableObject.SetActive(true);
                                        }
                                        else
                                        {
                                            pControl.BuffList[nIndex].DisableObject.SetActive(false);
                                        }
                                    }
                                    else
                                    {
                                        if (pControl.BuffList[nIndex].Cost > Logic.Static.Entity.Account.Cash)
                                        {
                                            pControl.BuffList[nIndex].DisableObject.SetActive(true);
                                        }
                                        else
                                        {
                                            pControl.BuffList[nIndex].DisableObject.SetActive(false);
                                        }
                                    }
                                }

                        #endregion

                        foreach (var processFly in buffFly.Logic.ProcesssElements)
                        {
                            // The in-game popup's item is passed as the second list item, with the
                            // first left null.
                            if (NewWriteOption(processFly.Option, null, pControl.BuffList[nIndex], clientBuffBoosterFly))
                                break;
                        }

                        // The handler is replaced each time the list is filled.
                        pControl.BuffList[nIndex].Handler = new NGameProcess.NField.NHandler.NControl.NMiniDungeonInGameBuyBuffPopup.BuffBoosterItem();
                    }
                }
            }
        }

        /// <summary>
        /// Re-runs the cash checks in the in-game buff popup. Slots marked applying are left
        /// untouched. Every other slot is reset to Basic with Active off, then greyed out if its
        /// applicable price exceeds cash.
        /// </summary>
        public static void RefreshCashMiniDungeonInGameBuyBuffPopupBuffList()
        {
            ClientLogic.Table.NFlyweight.NLanguage.Language.Static Language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;

            Field pField = Static.Instance.Field;
            NGameObject.NControl.MiniDungeonInGameBuyBuffPopup pControl = pField.MiniDungeonInGameBuyBuffPopup.Control;

            var BuffBoosterContainers = ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.Static.Instance.IndexContainer;

            if (null != pControl.BuffList)
            {
                // 비활성 갱신 
                pControl.selectBuffCost = 0;
                pControl.selectBuffHotTimeCost = 0;

                var BuffBoosterContainerTree = BuffBoosterContainers;

                foreach (var it in BuffBoosterContainerTree)
                {
                    var clientBuffBoosterFly = it.Value;
                    var buffFly = clientBuffBoosterFly.Logic.BuffCode.pair as ClientLogic.Table.NFlyweight.NBattle.Buff.BinaryFlyweight;

                    int nIndex = clientBuffBoosterFly.Index - 1;

                    if (null != pControl.BuffList[nIndex])
                    {
                        #region Refresh Options

                        // 해당 버프가 적용중이 아니라면
                        if (!pControl.BuffList[nIndex].ApplyingObject.activeSelf)
                        {
                            // 적용중이 아니면 Active를 끈다.
                            pControl.BuffList[nIndex].Active.SetActive(false);
                            pControl.BuffList[nIndex].Basic.SetActive(true);

                            // 핫타임에 있고 처리할 캐쉬가 부족하면 버튼을 활성화
                            int CnHotTimeId = 4008;
                            if (Logic.Static.HotTime.ValueTree.ContainsKey(CnHotTimeId))
                            {
                                if (pControl.BuffList[nIndex].HotTimeCost > Logic.Static.Entity.Account.Cash)
                                {
                                    pControl.BuffList[nIndex].DisableObject.SetActive(true);
                                }
                                else
                                {
                                    pControl.BuffList[nIndex].DisableObject.SetActive(false);
                                }
                            }
                            else
                            {
                                if (pControl.BuffList[nIndex].Cost > Logic.Static.Entity.Account.Cash)
                                {
                                    pControl.BuffList[nIndex].DisableObject.SetActive(true);
                                }
                                else
                                {
                                    pControl.BuffList[nIndex].DisableObject.SetActive(false);
                                }
                            }
                        }

                        #endregion
                    }
                }
            }
        }

        public static void OnMiniDungeonInGameBuyBuffPopupClose()
        {
            // Uses the same unload-and-clear pattern for the in-game buff popup; a second call
            // returns at the null check.
            Field pField = Static.Instance.Field;
            if (pField.MiniDungeonInGameBuyBuffPopup == null)
                return;

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MiniDungeonInGameBuyBuffPopup>.Unload(pField.MiniDungeonInGameBuyBuffPopup);
            pField.MiniDungeonInGameBuyBuffPopup = null;
        }
    }
}
