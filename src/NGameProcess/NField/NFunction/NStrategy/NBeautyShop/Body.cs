/*
 * Lists the body variants of one beauty-shop entry as head previews in the shared shop list and
 * answers cost and name queries for them by list position. SetList rebuilds the UI list and the
 * shared DicItem table with one entry per BodyElement, keyed by its 0-based position.
 * GetIndividualCost and GetLanguageName use that same position as their Tree key, so all three
 * must agree on the order of Body.List. Initialize switches the shop to the body type and shows
 * the name of the body the player wears now; Restore only refreshes that name.
 */
using System;
using Swift.Infra.NFlyweight;
using BodyElement = Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.BodyElement;
using Flyweight = Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight;
using NGameObject.NObject.NStatic;


namespace NGameProcess.NField.NFunction.NStrategy.NBeautyShop
{
	class Body : IType, Swift.Infra.NFlyweight.IStrategy
	{
		public Body(){}
		public string Type
		{
			get
			{
				return "Body";
			}
		}

		/// <summary>
		/// Looks the element up by position in the table's Tree; an unknown position is logged and
		/// reported as cost 0 instead of throwing.
		/// </summary>
		public int GetIndividualCost( Flyweight flyweight, int order )
		{
			BodyElement element;
			bool contains = flyweight.Body.Tree.TryGetValue( order, out element );
			if( false == contains )
			{
				UnityEngine.Debug.LogError("Not Contains Tree / order : " + order );
				return 0;
			}

			return element.Cost.Value;
		}

		public string GetLanguageName( Flyweight flyweight, int order )
		{
			BodyElement element;
			bool contains = flyweight.Body.Tree.TryGetValue( order, out element );
			if( false == contains )
			{
				UnityEngine.Debug.LogError("Not Contains Tree / order : " + order );
				return string.Empty;
			}

			return ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( element.Flyweight.Language );
		}

		public string GetLabel( Flyweight flyweight )
		{
			return ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( "BodyLabel" );
		}

		/// <summary>
		/// The name shown is the body the player currently wears, taken from the player's property,
		/// not from any list entry.
		/// </summary>
		public void Initialize()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			field.BeautyShop.ShopType = NGameObject.NObject.NField.NControl.BeautyShop.EShop.Body;

			//Language 언어 데이터 적용
			string languageMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( Logic.Static.Entity.User.Property.Player.Body.Language );
			field.BeautyShop.Control.ItemName.SetText( languageMessage );
		}

		public void Restore()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			//Language 언어 데이터 적용
			string languageMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( Logic.Static.Entity.User.Property.Player.Body.Language );
			field.BeautyShop.Control.ItemName.SetText( languageMessage );
		}

		public void SetList( Flyweight flyweight )
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			UIBase.NComponent.CUIListNew uilist = field.BeautyShop.Control.List;

			// The list, its scroll position and DicItem are all emptied first, so a second call
			// replaces the entries instead of appending, and the keys restart at 0.
			uilist.RemoveAll();
			uilist.ResetPosition();

			field.BeautyShop.DicItem.Clear();

			// One handler instance is shared by every selectable item; items are told apart by the
			// return key set below.
			NGameProcess.NField.NHandler.NControl.NBeautyShop.SelectItem selectEvent = new NGameProcess.NField.NHandler.NControl.NBeautyShop.SelectItem();

			int order = 0;
			foreach( BodyElement item in flyweight.Body.List )
			{
				UIBase.NObject.NList.UIListItem uiListItem = uilist.Add( new UIBase.NComponent.NList.ListItem(), false );
				NGameObject.NControl.NBeautyShop.ListItem listItem = uiListItem.GetComponent<NGameObject.NControl.NBeautyShop.ListItem>();

				// The owned body gets the Own look and no select handler, so only the other
				// entries are wired to the handler.
				bool isOwn = ( Logic.Static.Entity.User.Property.Player.Body.Equals( item.Flyweight ) ? true : false );
				if( isOwn )
				{
					listItem.SetType( NGameObject.NControl.NBeautyShop.ListItem.EType.Own );
				}
				else
				{
					listItem.Button.Handler = selectEvent;
					listItem.SetType( NGameObject.NControl.NBeautyShop.ListItem.EType.NoneSelect );
				}
				listItem.Button.SetReturnKey( order );

				//타이틀 텍스트 설정
				listItem.SetTitle( ( order + 1 ).ToString() );

				//코스트 표시 여부 판단
				UnityEngine.GameObject attachObject;
				UISprite attachPoint;

				// The spend type depends only on the entry and the bag, so it is the same on every
				// pass. Only IndividualCrystal shows the per-item cost and puts the head on the
				// top attach point; Coupon and CommonCrystal hide the cost and use the bottom
				// point.
				Common.ESpendType spendType = Common.GetSpendType( flyweight );

				if( Common.ESpendType.Coupon == spendType )
				{
					listItem.Cost.gameObject.SetActive( false );
					attachObject = listItem.AttachPointBottom.gameObject;
					attachPoint = listItem.AttachPointBottom.Sprite;
				}
				else if( Common.ESpendType.CommonCrystal == spendType )
				{
					listItem.Cost.gameObject.SetActive( false );
					attachObject = listItem.AttachPointBottom.gameObject;
					attachPoint = listItem.AttachPointBottom.Sprite;
				}
				else
				{
					listItem.Cost.gameObject.SetActive( true );
					listItem.Cost.SetText( item.Cost.Value.ToString(), false );
					attachObject = listItem.AttachPointTop.gameObject;
					attachPoint = listItem.AttachPointTop.Sprite;
				}

				//적용 옷 정보를 리스트 아이템에 조정
				CharacterDrawData drawData = Common.CreateBaseDrawData();
				// Each preview starts from the player's current look, minus accessories, with only
				// the body swapped for this entry.
				drawData.BodyFlyweight = item.Flyweight;

				//창 해제/발동 시점에 필요한 정보 저장정보 추가
				NGameObject.NObject.NField.NControl.BeautyShop.Item beautyShopItem = new NGameObject.NObject.NField.NControl.BeautyShop.Item();
				beautyShopItem.DataOrder = order;
				beautyShopItem.DrawData = drawData;
				beautyShopItem.listItem = listItem;
				beautyShopItem.IsOwn = isOwn;
				// Uses the same 0-based key as the return key, so a selection can find its draw
				// data here.
				field.BeautyShop.DicItem.Add( order, beautyShopItem );

				//얼굴을 지정된 오브젝트 상에 지정된 레이어와 컴포넌트를 포함해 그림
				Common.CreateHead( drawData, attachObject, attachPoint );

				order++;
			}
			uilist.Sort();
		}

		public bool IsEquiped( Flyweight flyweight )
		{
			// if body part have only 1 enumerable, then body part can't buy in beautyshop.
			return false;
		}
	}
}
