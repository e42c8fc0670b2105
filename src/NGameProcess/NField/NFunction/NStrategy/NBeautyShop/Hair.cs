/*
 * Lists the hair variants that match the player's gender as head previews and answers cost, name
 * and equipped queries for them. The table's Tree numbers all male hairs first and the female
 * hairs after them. The UI list numbers only the hairs it shows, starting at 0, so a female
 * player's item at UI position i is Tree key MaleList.Count + i. SetList records both numbers in
 * DicItem: the UI position as the key and the Tree key as DataOrder. GetIndividualCost takes the
 * Tree key, while GetLanguageName takes a UI position and converts it. IsEquiped reports whether
 * the player still wears the first hair of their gender's list. Initialize and Restore show the
 * current hair's name.
 */
using System;
using System.Linq;
using Swift.Infra.NFlyweight;
using Flyweight = Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight;
using HairElement = Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.HairElement;
using NGameObject.NObject.NStatic;


namespace NGameProcess.NField.NFunction.NStrategy.NBeautyShop
{
	class Hair : IType, Swift.Infra.NFlyweight.IStrategy
	{
		public Hair(){}
		public string Type
		{
			get
			{
				return "Hair";
			}
		}
		
		/// <summary>
		/// Expects the Tree key stored as DataOrder; an unknown key is logged and costs 0.
		/// </summary>
		public int GetIndividualCost( Flyweight flyweight, int dataOrder )
		{
			HairElement element;
			bool contains = flyweight.Hair.Tree.TryGetValue( dataOrder, out element );
			if( false == contains )
			{
				UnityEngine.Debug.LogError("Not Contains Tree / order : " + dataOrder );
				return 0;
			}

			return element.Cost.Value;
		}

		public string GetLanguageName( Flyweight flyweight, int uiOrder )
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			
			// With 5 male hairs, a female player's third item (UI position 2) becomes Tree key 7;
			// for male players the position is already the key.
			if( "Female" == Logic.Static.Entity.User.Property.Player.Gender.Code.Value )
			{
				uiOrder += flyweight.Hair.MaleList.Count;
			}
			
			HairElement element;
			bool contains = flyweight.Hair.Tree.TryGetValue( uiOrder, out element );
			if( false == contains )
			{
				UnityEngine.Debug.LogError("Not Contains Tree / order : " + uiOrder );
				return string.Empty;
			}

			// The localized key is on the customize hair flyweight reached through pair.
			ClientLogic.Table.NFlyweight.NCustomize.Hair.BinaryFlyweight hair = element.Flyweight.pair as ClientLogic.Table.NFlyweight.NCustomize.Hair.BinaryFlyweight;
			return ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( hair.Language );
		}

		public string GetLabel( Flyweight flyweight )
		{
			return ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( "HairLabel" );
		}

		public void Initialize()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
		
			field.BeautyShop.ShopType = NGameObject.NObject.NField.NControl.BeautyShop.EShop.Hair;
			
			// The label shows the hair the player wears, read from the player's property.
			ClientLogic.Table.NFlyweight.NCustomize.Hair.BinaryFlyweight hair = Logic.Static.Entity.User.Property.Player.Hair.pair as ClientLogic.Table.NFlyweight.NCustomize.Hair.BinaryFlyweight;
			
			//Language 언어 데이터 적용
			string languageMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( hair.Language );
			field.BeautyShop.Control.ItemName.SetText( languageMessage );
		}

		public void Restore()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			ClientLogic.Table.NFlyweight.NCustomize.Hair.BinaryFlyweight hair = Logic.Static.Entity.User.Property.Player.Hair.pair as ClientLogic.Table.NFlyweight.NCustomize.Hair.BinaryFlyweight;

			//Language 언어 데이터 적용
			string languageMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( hair.Language );
			field.BeautyShop.Control.ItemName.SetText( languageMessage );
		}

		public void SetList( Flyweight flyweight )
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			// Returns without clearing anything when the entry is not a hair entry, leaving the
			// previous list and DicItem in place.
			if( "Hair" != flyweight.Type.Text )
			{
				return;
			}

			UIBase.NComponent.CUIListNew uilist = field.BeautyShop.Control.List;

			uilist.RemoveAll();
			uilist.ResetPosition();

			field.BeautyShop.DicItem.Clear();

			int order = 0;
			Elements<HairElement> elements = null;

			// Chooses the gender's list and the Tree key of its first element, so dataOrder below
			// tracks Tree keys while beautyShopOrder tracks UI positions.
			if( "Male" == Logic.Static.Entity.User.Property.Player.Gender.Code.Value )
			{
				elements = flyweight.Hair.MaleList;
				order = 0;
			}
			else if( "Female" == Logic.Static.Entity.User.Property.Player.Gender.Code.Value )
			{
				elements = flyweight.Hair.FemaleList;
				order = flyweight.Hair.MaleList.Count;
			}

			NGameProcess.NField.NHandler.NControl.NBeautyShop.SelectItem selectEvent = new NGameProcess.NField.NHandler.NControl.NBeautyShop.SelectItem();
			int beautyShopOrder = 0;
			int dataOrder = order;
			foreach( HairElement item in elements )
			{
				UIBase.NObject.NList.UIListItem uiListItem = uilist.Add( new UIBase.NComponent.NList.ListItem(), false );
				NGameObject.NControl.NBeautyShop.ListItem listItem = uiListItem.GetComponent<NGameObject.NControl.NBeautyShop.ListItem>();

				// The owned hair is marked Own and gets no select handler, so it cannot be chosen
				// through it.
				bool isOwn = ( Logic.Static.Entity.User.Property.Player.Hair.Equals( item.Flyweight ) ? true : false );
				if( isOwn )
				{
					listItem.SetType( NGameObject.NControl.NBeautyShop.ListItem.EType.Own );
				}
				else
				{
					listItem.Button.Handler = selectEvent;
					listItem.SetType( NGameObject.NControl.NBeautyShop.ListItem.EType.NoneSelect );
				}
				// The return key and title use the UI position, so a female player's first item is
				// still key 0 and title 1.
				listItem.Button.SetReturnKey( beautyShopOrder );

				//타이틀 텍스트 설정
				listItem.SetTitle( ( beautyShopOrder + 1 ).ToString() );

				//코스트 표시 여부 판단
				UnityEngine.GameObject attachObject;
				UISprite attachPoint;

				// Only IndividualCrystal shows the per-item cost and moves the head to the top
				// attach point.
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
				drawData.HairFlyweight = item.Flyweight;

				//창 해제/발동 시점에 필요한 정보 저장정보 추가
				NGameObject.NObject.NField.NControl.BeautyShop.Item beautyShopItem = new NGameObject.NObject.NField.NControl.BeautyShop.Item();
				// DataOrder is the Tree key that GetIndividualCost expects; the DicItem key is the
				// UI position.
				beautyShopItem.DataOrder = dataOrder;
				beautyShopItem.DrawData = drawData;
				beautyShopItem.listItem = listItem;
				beautyShopItem.IsOwn = isOwn;
				field.BeautyShop.DicItem.Add( beautyShopOrder, beautyShopItem );

				//얼굴을 지정된 오브젝트 상에 지정된 레이어와 컴포넌트를 포함해 그림
				Common.CreateHead( drawData, attachObject, attachPoint );

				++beautyShopOrder;
				++dataOrder;
			}
			uilist.Sort();
		}

		/// <summary>
		/// True only when the player's current hair is the first entry of their gender's list,
		/// compared with ==.
		/// </summary>
		public bool IsEquiped( Flyweight flyweight )
		{
			Elements<HairElement> elements = null;

			if( "Male" == Logic.Static.Entity.User.Property.Player.Gender.Code.Value )
			{
				elements = flyweight.Hair.MaleList;
			}
			else if( "Female" == Logic.Static.Entity.User.Property.Player.Gender.Code.Value )
			{
				elements = flyweight.Hair.FemaleList;
			}

			// Enumerable.First throws on an empty sequence, so the gender's list needs at least
			// one hair.
			HairElement element = elements.First();
			if( Logic.Static.Entity.User.Property.Player.Hair == element.Flyweight )
			{
				return true;
			}
			return false;
		}
	}
}
