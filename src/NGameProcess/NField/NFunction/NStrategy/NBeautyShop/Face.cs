/*
 * Lists the face variants that match the player's gender as head previews and answers cost and
 * name queries for them. The table's Tree numbers all male faces first and the female faces after
 * them. The UI list numbers only the faces it shows, starting at 0, so a female player's item at
 * UI position i is Tree key MaleList.Count + i. SetList stores both numbers in DicItem: the UI
 * position as the key and the Tree key as DataOrder. GetLanguageName converts a UI position
 * itself, while GetIndividualCost expects a Tree key as given. Initialize and Restore show the
 * name of the face the player wears.
 */
using System;
using Swift.Infra.NFlyweight;
using FaceElement = Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.FaceElement;
using Flyweight = Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight;
using NGameObject.NObject.NStatic;


namespace NGameProcess.NField.NFunction.NStrategy.NBeautyShop
{
	class Face : IType, Swift.Infra.NFlyweight.IStrategy
	{
		public Face(){}
		public string Type
		{
			get
			{
				return "Face";
			}
		}

		/// <summary>
		/// Takes a Tree key such as a stored DataOrder, not a UI position; no gender offset is
		/// applied here.
		/// </summary>
		public int GetIndividualCost( Flyweight flyweight, int order )
		{
			FaceElement element;
			bool contains = flyweight.Face.Tree.TryGetValue( order, out element );
			if( false == contains )
			{
				UnityEngine.Debug.LogError("Not Contains Tree / order : " + order );
				return 0;
			}

			return element.Cost.Value;
		}

		public string GetLanguageName( Flyweight flyweight, int order )
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			// Converts a UI position to a Tree key. With 4 male faces, a female player's second
			// item (position 1) reads key 5; male positions already equal their key.
			if( "Female" == Logic.Static.Entity.User.Property.Player.Gender.Code.Value )
			{
				order += flyweight.Face.MaleList.Count;
			}
			
			FaceElement element;
			bool contains = flyweight.Face.Tree.TryGetValue( order, out element );
			if( false == contains )
			{
				UnityEngine.Debug.LogError("Not Contains Tree / order : " + order );
				return string.Empty;
			}

			// The localized key is on the customize face flyweight reached through pair.
			ClientLogic.Table.NFlyweight.NCustomize.Face.BinaryFlyweight face = element.Flyweight.pair as ClientLogic.Table.NFlyweight.NCustomize.Face.BinaryFlyweight;
			return ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( face.Language );
		}

		public string GetLabel( Flyweight flyweight )
		{
			return ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( "FaceLabel" );
		}

		public void Initialize()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			field.BeautyShop.ShopType = NGameObject.NObject.NField.NControl.BeautyShop.EShop.Face;
			
			// The label shows the face the player wears, not an item from the list.
			ClientLogic.Table.NFlyweight.NCustomize.Face.BinaryFlyweight face = Logic.Static.Entity.User.Property.Player.Face.pair as ClientLogic.Table.NFlyweight.NCustomize.Face.BinaryFlyweight;
			
			//Language 언어 데이터 적용
			string languageMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( face.Language );
			field.BeautyShop.Control.ItemName.SetText( languageMessage );
		}

		public void Restore()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			ClientLogic.Table.NFlyweight.NCustomize.Face.BinaryFlyweight face = Logic.Static.Entity.User.Property.Player.Face.pair as ClientLogic.Table.NFlyweight.NCustomize.Face.BinaryFlyweight;

			//Language 언어 데이터 적용
			string languageMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( face.Language );
			field.BeautyShop.Control.ItemName.SetText( languageMessage );
		}

		public void SetList( Flyweight flyweight )
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			// Returns before touching anything when the entry is not a face entry, so the previous
			// list and DicItem stay as they were.
			if( "Face" != flyweight.Type.Text )
			{
				return;
			}

			UIBase.NComponent.CUIListNew uilist = field.BeautyShop.Control.List;

			uilist.RemoveAll();
			uilist.ResetPosition();

			field.BeautyShop.DicItem.Clear();

			int order = 0;
			Elements<FaceElement> elements = null;

			// Picks the gender's list and the Tree key of its first element; the female range
			// begins right after the male entries.
			if( "Male" == Logic.Static.Entity.User.Property.Player.Gender.Code.Value )
			{
				elements = flyweight.Face.MaleList;
				order = 0;
			}
			else if( "Female" == Logic.Static.Entity.User.Property.Player.Gender.Code.Value )
			{
				elements = flyweight.Face.FemaleList;
				order = flyweight.Face.MaleList.Count;
			}

			NGameProcess.NField.NHandler.NControl.NBeautyShop.SelectItem selectEvent = new NGameProcess.NField.NHandler.NControl.NBeautyShop.SelectItem();
			int beautyShopOrder = 0;
			int dataOrder = order;
			foreach( FaceElement item in elements )
			{
				UIBase.NObject.NList.UIListItem uiListItem = uilist.Add( new UIBase.NComponent.NList.ListItem(), false );
				NGameObject.NControl.NBeautyShop.ListItem listItem = uiListItem.GetComponent<NGameObject.NControl.NBeautyShop.ListItem>();

				// The owned face is marked Own and gets no select handler.
				bool isOwn = ( Logic.Static.Entity.User.Property.Player.Face.Equals( item.Flyweight ) ? true : false );
				if( isOwn )
				{
					listItem.SetType( NGameObject.NControl.NBeautyShop.ListItem.EType.Own );
				}
				else
				{
					listItem.Button.Handler = selectEvent;
					listItem.SetType( NGameObject.NControl.NBeautyShop.ListItem.EType.NoneSelect );
				}
				// Buttons, titles and DicItem keys use the UI position starting at 0 for either
				// gender.
				listItem.Button.SetReturnKey( beautyShopOrder );

				//타이틀 텍스트 설정
				listItem.SetTitle( ( beautyShopOrder + 1 ).ToString() );

				//코스트 표시 여부 판단
				UnityEngine.GameObject attachObject;
				UISprite attachPoint;
				
				// Only IndividualCrystal shows the per-item cost and uses the top attach point.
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
				drawData.FaceFlyweight = item.Flyweight;

				//창 해제/발동 시점에 필요한 정보 저장정보 추가
				NGameObject.NObject.NField.NControl.BeautyShop.Item beautyShopItem = new NGameObject.NObject.NField.NControl.BeautyShop.Item();
				// DataOrder holds the Tree key for cost lookups; the DicItem key holds the UI
				// position.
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
		public bool IsEquiped( Flyweight flyweight )
		{
			// if body part have only 1 enumerable, then body part can't buy in beautyshop.
			return false;
		}
	}
}
