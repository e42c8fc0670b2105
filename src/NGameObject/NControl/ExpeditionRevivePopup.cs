/*
 * Drives the expedition revive popup. Open resets a ten-second countdown and fills in the
 * freeze-stone count and revive prices; LateUpdate ticks the countdown and sends the revive
 * request when it reaches zero. SendPacket is the shared stop flag: once it is set, LateUpdate
 * does nothing more, so the request goes out a single time per Open. While the crystal shop is
 * open, the item set is hidden and the countdown stands still. UpdateReviveCash refreshes the
 * stone counts and rebinds the revive buttons only when a count shown on screen changes.
 */
namespace NGameObject.NControl
{
	using UnityEngine;
	using UIBase.NComponent;
	
	/// <summary>
	/// 협곡 부활 창
	/// </summary>
	public class ExpeditionRevivePopup : IControl
	{
		/// <summary>
		/// 부활 카운트다운(초)
		/// </summary>
		public CUIText TextReviveCount; //부활 카운트 다운 시간
		/// <summary>
		/// 유료 부활 비용(부활석)
		/// </summary>
		public CUIText TextReviveCash;
		/// <summary>
		/// 고급 유료 부활 비용(고급부활석)
		/// </summary>
		public CUIText TextReviveCashHyper;
		/// <summary>
		/// 일반 유료부활 버튼
		/// </summary>
		public CUIButton BtnRevive;
		/// <summary>
		/// 고급 유료부활 버튼
		/// </summary>
		public CUIButton BtnReviveHyper;
		/// <summary>
		/// 결활석 보유
		/// </summary>
		public GameObject VisibleSet;
		/// <summary>
		/// Shows how many freeze stones the user holds. Open writes 0 when the item is not in the
		/// bag.
		/// </summary>
		public CUIText TextBuffFreezerItemCount;
		/// <summary>
		/// 동결석 아이템 버튼
		/// </summary>
		public CUIButton BuffFreezerItemUseButton;
		/// <summary>
		/// 유료 아이템 사용 체크 여부
		/// </summary>
		public GameObject CheckIconObject;

		/// <summary>
		/// 부활 카운트 시간(초)
		/// </summary>
		int Countdown;
		/// <summary>
		/// 마지막 갱신 시간
		/// </summary>
		System.DateTime LastUpdateTime;
		
		/// <summary>
		/// 결활 요청 패킷을 보냈는지 Or 보내는 중인지 여부
		/// - true : 이미 보냈거나 또는 보내는 중(취소 불가능)
		/// - false : 패킷 전송전(취소 가능)
		/// </summary>
		public bool SendPacket { get; set; }

		/// <summary>
		/// 결활 비용
		/// </summary>
		public int ReviveCost { get; set; }
		
		public ExpeditionRevivePopup( )
		{
			this.SendPacket = false;
			this.Countdown = 10; //10초 카운트 다운
			this.LastUpdateTime = System.DateTime.MinValue;
		}

		public override void SetBackButton()
		{
			StackControl.Push( this );
		}
		
		public void Open()
		{
			// Every open restarts the countdown at 10 and clears SendPacket, so a popup reused
			// after an earlier request can count down and send again.
			Enable( false );
			this.SendPacket = false;
			this.Countdown = 10;
			this.LastUpdateTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			this.TextReviveCount.SetText( this.Countdown.ToString() );
			
			
			int _buff_freezer_count = 0;
			
			// 동결석 보유갯수 설정
			Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight _buff_freezer_flyweight = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BuffFreezerBinaryFlyweight;

			if( null != _buff_freezer_flyweight )
			{
				Logic.NFeature.NProperty.Bag.Sort _sort = null;

				if( true == Logic.Static.Entity.User.Bag.SortTree.TryGetValue( _buff_freezer_flyweight, out _sort ) )
				{
					_buff_freezer_count = _sort.StackCount;
				}
			}

			TextBuffFreezerItemCount.SetText( (long)_buff_freezer_count );
			
			int _play_expedition_fly_index = Logic.Static.Entity.User.Expedition.PlayingExpeditionFlyIndex; //현재 플레이 중이던 협곡

			Logic.NTable.NDynamic.Expedition _expedition = null;
			
			// If the playing expedition or its mode cannot be found, the cost label and both
			// revive buttons are hidden and nothing else is filled in.
			if( false == Logic.NTable.NDynamic.Static.Instance.ExpeditionContainer.Tree.TryGetValue(_play_expedition_fly_index, out _expedition) )
			{
				this.TextReviveCash.gameObject.SetActive( false );
				this.BtnRevive.gameObject.SetActive( false );
				this.BtnReviveHyper.gameObject.SetActive( false );
				return;
			}
			
			int _play_expedition_mode = Logic.Static.Entity.User.Expedition.ModeIndex;

			Logic.NTable.NDynamic.Expedition.ModeData _mode_data = null;
			if( false == _expedition.ModeTree.TryGetValue(_play_expedition_mode, out _mode_data) )
			{
				this.TextReviveCash.gameObject.SetActive( false );
				this.BtnRevive.gameObject.SetActive( false );
				this.BtnReviveHyper.gameObject.SetActive( false );
				return;
			}
			
			Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight _cash_revive_flyweight = _mode_data.CashReviveFlyweight;
			// Crystal revives show the last cost and keep it in ReviveCost. Item revives instead
			// show how many normal and hyper revive stones are held, with 0 for a missing hyper
			// item code or for an item not in the bag.
			if( Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight.EType.Cristal == _cash_revive_flyweight.eType )
			{
				this.ReviveCost = _cash_revive_flyweight.LastCost;
				this.TextReviveCash.SetText( this.ReviveCost.ToString() );
			}
			else if( Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight.EType.Item == _cash_revive_flyweight.eType )
			{
				int _revive_stone_cnt = 0;
				Logic.NFeature.NProperty.Bag.Sort _revive_reone_sort = null;
				if( true == Logic.Static.Entity.User.Bag.SortTree.TryGetValue(_cash_revive_flyweight.reviveItemCode, out _revive_reone_sort) )
				{
					_revive_stone_cnt = _revive_reone_sort.StackCount;
				}
				this.TextReviveCash.SetText( _revive_stone_cnt.ToString() );


				_revive_stone_cnt = 0;
				if( null != _cash_revive_flyweight.HyperReviveItemCode )
				{
					_revive_reone_sort = null;
					if( true == Logic.Static.Entity.User.Bag.SortTree.TryGetValue(_cash_revive_flyweight.HyperReviveItemCode, out _revive_reone_sort) )
					{
						_revive_stone_cnt = _revive_reone_sort.StackCount;
					}
				}
				this.TextReviveCashHyper.SetText( _revive_stone_cnt.ToString() );
			}
		}
		
		/// <summary>
		/// Unloads the popup through the field's loader and clears the field's reference, so the
		/// field no longer points at the unloaded popup.
		/// </summary>
		public void Close()
		{
			NGameObject.NObject.Field _field = NGameObject.NObject.Static.Instance.Field;
			
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ExpeditionRevivePopup>
				.Unload( _field.ExpeditionRevivePopup );
			
			_field.ExpeditionRevivePopup = null;
		}
		
		private void Start()
		{
			if( null != NGameObject.NObject.Static.Instance.Field.CristalShop )
			{
				this.VisibleSet.SetActive( false );
			}
		}
		
		private void LateUpdate()
		{
			if( true == this.SendPacket )
			{
				return;
			}
			
			// Returns before the time check, so no second is counted while the crystal shop is
			// open.
			if( null != NGameObject.NObject.Static.Instance.Field.CristalShop )
			{
				this.VisibleSet.SetActive( false );
				return;
			}
			
			this.VisibleSet.SetActive( true );
			
			System.DateTime _now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			System.TimeSpan _elapsed = _now - this.LastUpdateTime;
			
			// TimeSpan.Seconds is the whole-seconds part of the span, so nothing happens until it
			// reaches 1. LastUpdateTime moves to now only when a second is counted.
			if( _elapsed.Seconds < 1f )
			{
				return;
			}
			
			this.LastUpdateTime = _now;
			--this.Countdown;
			this.TextReviveCount.SetText( this.Countdown.ToString() );
			
			// Checked right after the decrement, so with the start value of 10 the request is sent
			// on the tenth counted second. Whether the check icon is visible decides the flag
			// passed with the request.
			if( 0 == this.Countdown )
			{
				bool _use_checkbok = this.CheckIconObject.activeInHierarchy;
				
				this.SendPacket = true;
				Logic.NPerform.NGame.NExpedition.QA_Revive.Send( _use_checkbok ); //협곡 부활 요청
			}
			
			this.UpdateReviveCash();
		}
		
		private void UpdateReviveCash()
		{
			Logic.NFeature.IAgent _agent = NGameObject.NObject.Static.Instance.Field.PC.LogicAgent;
			Logic.NFeature.User _user = Logic.Static.Entity.User;
			int _play_expedition_fly_index = Logic.Static.Entity.User.Expedition.PlayingExpeditionFlyIndex;
			Logic.NTable.NFlyweight.NWorld.Expedition.Flyweight _expedition = Logic.NTable.NFlyweight.NWorld.Expedition.Static.Instance.Container.SearchIndex(_play_expedition_fly_index);
			if( null == _expedition)
			{
				return;
			}
			Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight _cash_revive = _expedition.CashReviveCode.Flyweight;
			if( null == _cash_revive)
			{
				return;
			}
			if( null == _cash_revive.reviveItemCode )
			{
				return;
			}
			// Only item-type revives with a normal revive item code are refreshed here; other
			// types keep what Open showed.
			if( Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight.EType.Item != _cash_revive.eType )
			{
				return;
			}
			
			int _revive_cost = 0;
			if( Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight.EType.Item == _cash_revive.eType )
			{
				_revive_cost = _cash_revive.LastItemCost;
			}
			else
			{
				_revive_cost = _cash_revive.LastCost;
			}
			
			int _revive_stone_cnt = NGameProcess.NField.NFunction.Common.GetPeriodItemStackCount(_cash_revive.reviveItemCode);
			string _cursor = this.TextReviveCash.Label.text; //NGUI
			
			// The label text is compared with the fresh count, so the button handler is rebuilt
			// only when the held stone count changes. The handler is told whether the count covers
			// the cost and, through its second argument, whether it is the hyper button. For
			// example, with a cost of 1, a count of 0 builds a handler with false and a count of 1
			// builds one with true.
			if( _revive_stone_cnt.ToString() != _cursor )
			{
				if( _revive_stone_cnt >= _revive_cost )
				{ //결활 횟수 남음
					this.BtnRevive.Handler = new NGameProcess.NField.NHandler.NControl.NExpeditionRevivePopup.BtnRevive(true, false);
				}
				else
				{
					this.BtnRevive.Handler = new NGameProcess.NField.NHandler.NControl.NExpeditionRevivePopup.BtnRevive(false, false);
				}
				
				
				this.TextReviveCash.SetText( _revive_stone_cnt.ToString() );
			}


			_revive_stone_cnt = NGameProcess.NField.NFunction.Common.GetPeriodItemStackCount(_cash_revive.HyperReviveItemCode);
			_cursor = this.TextReviveCashHyper.Label.text; //NGUI
			
			if( _revive_stone_cnt.ToString() != _cursor )
			{
				if( _revive_stone_cnt >= _revive_cost )
				{ //결활 횟수 남음
					this.BtnReviveHyper.Handler = new NGameProcess.NField.NHandler.NControl.NExpeditionRevivePopup.BtnRevive(true, true);
				}
				else
				{
					this.BtnReviveHyper.Handler = new NGameProcess.NField.NHandler.NControl.NExpeditionRevivePopup.BtnRevive(false, true);
				}
				
				
				this.TextReviveCashHyper.SetText( _revive_stone_cnt.ToString() );
			}
		}
	}
}
