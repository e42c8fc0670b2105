/*
 * Shows the use button for consumable and box popups and chooses its click handler from a table
 * keyed by BtnUseHandleType. The constructor fills that table once with one handler instance per
 * type, so the same handler object is reused for every popup this instance draws. Draw positions
 * the button through Setting and then requires two things: the item's flyweight must be in the
 * user's bag sort tree, and its paired BinaryFlyweight's NewType must implement IStrategy. That
 * strategy names the handle type for info, the handler found for that type is assigned, and
 * SetReturnKey(info) sets the reason key. When the strategy or the table entry is missing, Draw
 * calls Setting again with false to hide the button.
 */
using System.Collections.Generic;
using ClientLogic.Table.NFlyweight.NItem;
using BinaryFlyweight = ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
using IStrategy = NGameProcess.NField.NFunction.NItemPopup.NStrategy.IStrategy;
using BtnUseHandleType = NGameProcess.NField.NFunction.NItemPopup.NStrategy.BtnUseHandleType;
using NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet;
using NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse;
using NGameObject.NControl.NItemPopup;
using NGameObject.NControl.NItemPopup.NData;
using NGameObject.NControl.NItemPopup.NPopup.NVariable;
using static NGameObject.NControl.NItemPopup.Types;
using UnityEngine;
using NBase.NObject;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet.NDraw
{
    /// <summary>
    ///  아이템팝업의 사용 버튼을 설정한다.
    /// </summary>
    public class Use : IDraw
    {
        /// <summary>
        /// Maps each use kind to its handler. It is filled only in the constructor, and
        /// Dictionary.Add throws if a key is added twice.
        /// </summary>
        private Dictionary<BtnUseHandleType, IHandler> HandlerTree;

        #region 생성자 // init

        /// <summary>
        /// Every entry is created here. A handle type returned by a strategy but not added here
        /// makes Draw find no entry and hide the button.
        /// </summary>
        public Use()
        {
            //  트리 생성
            HandlerTree = new Dictionary<BtnUseHandleType, IHandler>();

            //  자동사냥포션
            HandlerTree.Add(BtnUseHandleType.AutoHuntPotion     ,new AutoHuntPotion());

            //  상자
            HandlerTree.Add(BtnUseHandleType.Box                ,new Box());

            //  버프포션
            HandlerTree.Add(BtnUseHandleType.BuffPotion         ,new BuffPotion());

            //  엘릭서
            HandlerTree.Add(BtnUseHandleType.Elixir             ,new Elixir());

            //  판매창 추가 슬롯
            HandlerTree.Add(BtnUseHandleType.Etc_AddBagSlot     ,new Etc_AddBagSlot());

            //  캐릭터 추가 슬롯
            HandlerTree.Add(BtnUseHandleType.Etc_AddCharSlot    ,new Etc_AddCharSlot());

            //  창고 추가 슬롯
            HandlerTree.Add(BtnUseHandleType.Etc_AddStorageSlot ,new Etc_AddStorageSlot());

            //  뷰티 쿠폰
            HandlerTree.Add(BtnUseHandleType.Etc_BeautyCoupon   ,new Etc_BeautyCoupon());

            //  디버프 해제
            HandlerTree.Add(BtnUseHandleType.Etc_ClearDebuff    ,new Etc_ClearDebuff());

            //  스킬 포인트 초기화
            HandlerTree.Add(BtnUseHandleType.Etc_ClearSkillPoint,new Etc_ClearSkillPoint());

            //  바로강화
            HandlerTree.Add(BtnUseHandleType.Etc_DirectUpgrade  ,new Etc_DirectUpgrade());

            //  성장의 영약
            HandlerTree.Add(BtnUseHandleType.Etc_GrowthPotion   ,new Etc_GrowthPotion());

            //  무구
            HandlerTree.Add(BtnUseHandleType.Etc_Inocent        ,new Etc_Inocent());

            //  보석주머니 페이지 확장
            HandlerTree.Add(BtnUseHandleType.Etc_JewelPageExpansion     ,new Etc_JewelPageExpansion());

            //  결작
            HandlerTree.Add(BtnUseHandleType.Etc_MasterPieceItem        ,new Etc_MasterPieceItem());

            //  명패
            HandlerTree.Add(BtnUseHandleType.Etc_NamePlate      ,new Etc_NamePlate());

            //  닉네임 변경
            HandlerTree.Add(BtnUseHandleType.Etc_NicknameChange ,new Etc_NicknameChange());

            //  펫기간연장
            HandlerTree.Add(BtnUseHandleType.Etc_PetPeriodExtension    ,new Etc_PetPeriodExtension());

            //  잠재스크롤
            HandlerTree.Add(BtnUseHandleType.Etc_PotentialScroll        ,new Etc_PotentialScroll());

            //  잠재도장
            HandlerTree.Add(BtnUseHandleType.Etc_PotentialStamp         ,new Etc_PotentialStamp());

            //  랜덤박스
            HandlerTree.Add(BtnUseHandleType.Etc_RandomBox      ,new Etc_RandomBox());

            //  랜덤골드
            HandlerTree.Add(BtnUseHandleType.Etc_RandomMoney    ,new Etc_RandomMoney());

            //  단계강화
            HandlerTree.Add(BtnUseHandleType.Etc_StepUpgrade    ,new Etc_StepUpgrade());

            //  피버버프 포션
            HandlerTree.Add(BtnUseHandleType.FeverBuffPotion    ,new FeverBuffPotion());

            //  카르마 가위
            HandlerTree.Add(BtnUseHandleType.KarmaScissors      ,new KarmaScissors());

            //  확성기
            HandlerTree.Add(BtnUseHandleType.Megaphone          ,new NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse.Megaphone());

            //  HP/MP 포션
            HandlerTree.Add(BtnUseHandleType.Potion             ,new Potion());

            //  부활의 불꽃
            HandlerTree.Add(BtnUseHandleType.RebirthFlame       ,new RebirthFlame());

            //  귀환주문서
            HandlerTree.Add(BtnUseHandleType.Return             ,new Return());

            //  스킬포션
            HandlerTree.Add(BtnUseHandleType.SkillPotion        ,new SkillPotion());

            //  순간이동의 소환약
            HandlerTree.Add(BtnUseHandleType.Teleport           ,new Teleport());

            //  티켓
            HandlerTree.Add(BtnUseHandleType.Ticket             ,new Ticket());

            //  이동주문서
            HandlerTree.Add(BtnUseHandleType.Warp               ,new Warp());

            //  날씨효과
            HandlerTree.Add(BtnUseHandleType.WeatherEffect      ,new NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse.WeatherEffect());
        }

        #endregion


        #region IDraw 멤버

        public bool Setting(PopupType popupType, Popup popup, bool enable)
        {
            //  초기화
            popup.ButtonSet.BtnUse.gameObject.SetActive(false);
            // Hiding first is what keeps the button invisible for popup types other than
            // Consumable and Box.
            popup.ButtonSet.BtnUse.Button.gameObject.SetActive(false);

            if (popupType == PopupType.Consumable)
            {
                setting(popup, popup.ButtonSet.BtnUse.Setting_Default_Type, enable);
                return true;
            }

            if (popupType == PopupType.Box)
            {
                setting(popup, popup.ButtonSet.BtnUse.Setting_A_Type, enable);
                return true;
            }

            // Every path returns true, so Draw goes on to the bag lookup for any popup type, even
            // when the button was left hidden.
            return true;
        }

        
        /// <summary>
        ///  버튼 설정정보를 통해서
        ///  버튼을 활성화 및 비활성화한다.
        /// </summary>
        private void setting(Popup popup, ButtonRef.Setting setting, bool enable)
        {
            //  할당
            popup.ButtonSet.BtnUse.gameObject.SetActive(enable);
            popup.ButtonSet.BtnUse.Button.gameObject.SetActive(enable);

            // Only x and y come from the setting; z is kept from the current local position.
            Vector3 pos = popup.ButtonSet.BtnUse.transform.localPosition;
            pos.x = setting.PosX;
            pos.y = setting.PosY;
            popup.ButtonSet.BtnUse.transform.localPosition = pos;
        }


        public void Draw(PopupType popupType, Popup popup, Info info)
        {
            //  팝업에 맞는
            //  구조로 설정하기
            bool isSetted = Setting(popupType, popup, true);
            if (!isSetted)
            {
                return;
            }

            //  가방이 가진 아이템
            Logic.NFeature.NProperty.Bag.Sort bagSort;
            // Items missing from the user's bag sort tree end here. The button keeps the
            // visibility Setting gave it, and no handler is assigned.
            if (!Logic.Static.Entity.User.Bag.SortTree.TryGetValue(info.ItemFlyweight, out bagSort))
            {
                return;
            }

            //  기능 추가를 위한
            //  형변환.
                    BinaryFlyweight  convQed = (info.ItemFlyweight.pair as BinaryFlyweight);
            // The as-cast gives null when NewType does not implement IStrategy; the next check
            // treats that case as an older type.
            var convToMy = (convQed.NewType as IStrategy);
            //  이전타입일경우 강제로 비활성화한다.
            if (convToMy == null)
            {
                // Setting is run again with enable false. It hides the button and, for Consumable
                // or Box, reapplies the same position.
                Setting(popupType, popup, false);
                return;
            }

            //  이벤트를 등록한다.
                    IHandler handler = null;
            // The strategy picks the handle type from info. For example, if it returns Warp, the
            // Warp instance created in the constructor is fetched and becomes the handler.
            bool isEvent = HandlerTree.TryGetValue(convToMy.GetBtnUseHandle(info), out handler);
            //  정보가 없는 경우
            //  비활성화한다.
            if (!isEvent)
            {
                // A handle type with no table entry hides the button in the same way as a missing
                // strategy.
                Setting(popupType, popup, false);
                return;
            }

            //  핸들을 할당한다.
            popup.ButtonSet.BtnUse.Button.Handler   = handler;
            // The handler is assigned first. SetReturnKey then receives the whole info rather than
            // a key string, unlike the string calls in the upgrade drawer.
            popup.ButtonSet.BtnUse.Button.SetReturnKey(info); // 불가능 사유 처리
        }

        #endregion
    }
}
