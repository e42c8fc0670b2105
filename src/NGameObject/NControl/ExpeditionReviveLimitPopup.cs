using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// 협곡 횟수 제한 결활 창
    /// </summary>
    public class ExpeditionReviveLimitPopup : IControl
    {
        /// <summary>
        /// 카운트다운
        /// </summary>
        public CUIText CountDown;
        /// <summary>
        /// 설명 텍스트
        /// </summary>
        public CUIText CountDescription;
        /// <summary>
        /// 남은 부활 회수
        /// </summary>
        public CUIText RemainCount;
        /// <summary>
        /// 부활 버튼
        /// </summary>
        public CUIButton ReviveButton;
        /// <summary>
        /// 나가기
        /// </summary>
        public CUIButton LeaveButton;
        /// <summary>
        /// 결활석 보유
        /// </summary>
        public GameObject VisibleSet;
        /// <summary>
        /// 동결석 보유 갯수
        /// </summary>
        public CUIText BuffFreezerCount;
        /// <summary>
        /// 동결석 아이템 버튼
        /// </summary>
        public CUIButton BuffFreezerUseButton;
        /// <summary>
        /// 유료 아이템 사용 체크 여부
        /// </summary>
        public GameObject CheckIconObject;
        
        /// <summary>
        /// 카운트 다운 시간(초)
        /// </summary>
        public int Countdown;
        /// <summary>
        /// 마지막 갱신 시간
        /// </summary>
        public System.DateTime LastUpdateTime;
        
        /// <summary>
        /// 결활 요청 패킷을 보냈는지 Or 보내는 중인지 여부
        /// - true : 이미 보냈거나 또는 보내는 중(취소 불가능)
        /// - false : 패킷 전송전(취소 가능)
        /// </summary>
        public bool SendPacket { get; set; }
        
        /// <summary>
        /// Starting values; Open replaces the countdown and timestamp with those of the current
        /// call.
        /// </summary>
        public ExpeditionReviveLimitPopup( )
        {
            this.SendPacket = false;
            this.Countdown = 10; //10초 카운트 다운
            this.LastUpdateTime = System.DateTime.MinValue;
        }
        
        public override void SetBackButton()
        {
            StackControl.Push( this );
        }

        /// <summary>
        /// Fills the countdown, the freezer-stone count and the revive buttons for the running
        /// expedition and its mode.
        /// </summary>
        public void Open(int countDown,int remainCount)
        {
            Enable( false );
            this.SendPacket = false;
            this.Countdown = countDown;
            this.LastUpdateTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            this.CountDown.SetText( this.Countdown.ToString() );
            int _buff_freezer_count = 0;
            
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight _buff_freezer_flyweight = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BuffFreezerBinaryFlyweight;
            
            if( null != _buff_freezer_flyweight )
            {
                Logic.NFeature.NProperty.Bag.Sort _sort = null;
                
                if( true == Logic.Static.Entity.User.Bag.SortTree.TryGetValue( _buff_freezer_flyweight, out _sort ) )
                {
                    _buff_freezer_count = _sort.StackCount;
                }
            }
            
            // Shows 0 when the freezer item is not defined or is not in the bag.
            this.BuffFreezerCount.SetText( (long)_buff_freezer_count );

            int _play_expedition_fly_index = Logic.Static.Entity.User.Expedition.PlayingExpeditionFlyIndex;

            Logic.NTable.NDynamic.Expedition _expedition = null;
            
            // If the expedition or its mode cannot be found, the revive button is hidden and the
            // rest of the setup is skipped.
            if( false == Logic.NTable.NDynamic.Static.Instance.ExpeditionContainer.Tree.TryGetValue(_play_expedition_fly_index, out _expedition) )
            {
                this.ReviveButton.gameObject.SetActive( false );
                return;
            }
            
            int _play_expedition_mode = Logic.Static.Entity.User.Expedition.ModeIndex;

            Logic.NTable.NDynamic.Expedition.ModeData _mode_data = null;
            if( false == _expedition.ModeTree.TryGetValue(_play_expedition_mode, out _mode_data) )
            {
                this.ReviveButton.gameObject.SetActive( false );
                return;
            }
            
            // For any revive type other than Item, the method returns here, so the remaining-count
            // text and the button states stay as they were.
            Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight _cash_revive_flyweight = _mode_data.CashReviveFlyweight;
            
            //아이템 방식이 아니면 리턴
            if( Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight.EType.Item != _cash_revive_flyweight.eType )
            {
                return;
            }

            // 남은 부활 회수 설정
            RemainCount.SetText(remainCount.ToString());
            // Both buttons start disabled and exactly one is then enabled: Leave when no revives
            // are left, Revive otherwise.
            this.LeaveButton.Disable();
            this.ReviveButton.Disable();

            // 남은 부활 횟수가 0인 경우
            if (0 == remainCount)
            {
                this.LeaveButton.Enable();
                this.CountDescription.SetText("20초 후 마을로 이동 합니다.");
            }
            else
            {
                this.ReviveButton.Enable();
            }
        }

        /// <summary>
        /// Unloads the popup through the field's UI loader and clears the field's reference to it,
        /// so nothing keeps pointing at the unloaded popup.
        /// </summary>
        public void Close()
        {
            NGameObject.NObject.Field _field = NGameObject.NObject.Static.Instance.Field;
            
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ExpeditionReviveLimitPopup>
                .Unload( _field.ExpeditionReviveLimitPopup );

            _field.ExpeditionReviveLimitPopup = null;
        }
    }
}
