/*
 * Lists the ear variants of one beauty-shop entry as head previews in the shared shop list and
 * answers cost and name queries for them by list position. SetList fills the UI list and DicItem
 * with one entry per EarElement under its 0-based position. GetIndividualCost and GetLanguageName
 * use that same position as their Tree key. Display names, both for entries and for the ear the
 * player wears, are read from the customize ear flyweight reached through pair. Initialize
 * switches the shop to the ear type and shows the current ear's name; Restore only refreshes that
 * name.
 */
using System;
using Swift.Infra.NFlyweight;
using EarElement = Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.EarElement;
using Flyweight = Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight;
using NGameObject.NObject.NStatic;


namespace NGameProcess.NField.NFunction.NStrategy.NBeautyShop
{
	class Ear : IType, Swift.Infra.NFlyweight.IStrategy
	{
		public Ear(){}
		public string Type
		{
			get
			{
				return "Ear";
			}
		}


		/// <summary>
		/// An unknown position is logged and reported as cost 0 instead of throwing.
		/// </summary>
		public int GetIndividualCost( Flyweight flyweight, int order )
		{
			EarElement earElement;
			bool containsEar = flyweight.Ear.Tree.TryGetValue( order, out earElement );
			if( false == containsEar )
			{
				UnityEngine.Debug.LogError("Not Contains Tree / order : " + order );
				return 0;
			}

			return earElement.Cost.Value;
		}

		public string GetLanguageName( Flyweight flyweight, int order )
		{
			EarElement earElement;
			// Unlike the cost lookup, a missing position yields an empty name.
			bool containsEar = flyweight.Ear.Tree.TryGetValue( order, out earElement );
			if( false == containsEar )
			{
				UnityEngine.Debug.LogError("Not Contains Tree / order : " + order );
				return string.Empty;
			}

			// The localized key is on the customize ear flyweight reached through pair, not on the
			// table element itself.
			ClientLogic.Table.NFlyweight.NCustomize.Ear.BinaryFlyweight ear = earElement.Flyweight.pair as ClientLogic.Table.NFlyweight.NCustomize.Ear.BinaryFlyweight;
			return ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( ear.Language );
		}

		public string GetLabel( Flyweight flyweight )
		{
			return ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( "EarLabel" );
		}

		public void Initialize()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			field.BeautyShop.ShopType = NGameObject.NObject.NField.NControl.BeautyShop.EShop.Ear;
			
			// The label shows the ear the player has on, not an item from the list.
			ClientLogic.Table.NFlyweight.NCustomize.Ear.BinaryFlyweight ear = Logic.Static.Entity.User.Property.Player.Ear.pair as ClientLogic.Table.NFlyweight.NCustomize.Ear.BinaryFlyweight;
			
			//Language 언어 데이터 적용
			string languageMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( ear.Language );
			field.BeautyShop.Control.ItemName.SetText( languageMessage );
		}

		/// <summary>
		/// Repeats the name refresh from Initialize without changing ShopType.
		/// </summary>
		public void Restore()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			ClientLogic.Table.NFlyweight.NCustomize.Ear.BinaryFlyweight ear = Logic.Static.Entity.User.Property.Player.Ear.pair as ClientLogic.Table.NFlyweight.NCustomize.Ear.BinaryFlyweight;

			//Language 언어 데이터 적용
			string languageMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( ear.Language );
			field.BeautyShop.Control.ItemName.SetText( languageMessage );
		}

		public void SetList( Flyweight flyweight )
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			UIBase.NComponent.CUIListNew uilist = field.BeautyShop.Control.List;

			// Emptying the list, its scroll position and DicItem first lets a second call replace
			// the entries; the keys restart at 0.
			uilist.RemoveAll();
			uilist.ResetPosition();

			field.BeautyShop.DicItem.Clear();

			NGameProcess.NField.NHandler.NControl.NBeautyShop.SelectItem selectEvent = new NGameProcess.NField.NHandler.NControl.NBeautyShop.SelectItem();

			int order = 0;
			foreach( EarElement item in flyweight.Ear.List )
			{
				UIBase.NObject.NList.UIListItem uiListItem = uilist.Add( new UIBase.NComponent.NList.ListItem(), false );
				NGameObject.NControl.NBeautyShop.ListItem listItem = uiListItem.GetComponent<NGameObject.NControl.NBeautyShop.ListItem>();

				// The owned ear is marked Own and gets no select handler; only the other entries
				// share the one handler.
				bool isOwn = ( Logic.Static.Entity.User.Property.Player.Ear.Equals( item.Flyweight ) ? true : false );
				if( isOwn )
				{
					listItem.SetType( NGameObject.NControl.NBeautyShop.ListItem.EType.Own );
				}
				else
				{
					listItem.Button.Handler = selectEvent;
					listItem.SetType( NGameObject.NControl.NBeautyShop.ListItem.EType.NoneSelect );
				}
				// The return key and DicItem key are the 0-based position, and the title shows it
				// 1-based: the third ear has key 2 and title 3.
				listItem.Button.SetReturnKey( order );

				//타이틀 텍스트 설정
				listItem.SetTitle( ( order + 1 ).ToString() );

				//코스트 표시 여부 판단
				UnityEngine.GameObject attachObject;
				UISprite attachPoint;

				// Only IndividualCrystal shows this item's cost and puts the head on the top
				// attach point; the other two modes hide the cost and use the bottom point.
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
				// Each preview is the player's current look minus accessories, with only the ear
				// replaced by this entry.
				drawData.EarFlyweight = item.Flyweight;

				//창 해제/발동 시점에 필요한 정보 저장정보 추가
				NGameObject.NObject.NField.NControl.BeautyShop.Item beautyShopItem = new NGameObject.NObject.NField.NControl.BeautyShop.Item();
				beautyShopItem.DataOrder = order;
				beautyShopItem.DrawData = drawData;
				beautyShopItem.listItem = listItem;
				beautyShopItem.IsOwn = isOwn;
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
