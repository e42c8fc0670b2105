using System.Linq;
using Flyweight = Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight;
using LensColorElement = Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.LensColorElement;
using NGameObject.NObject.NStatic;


namespace NGameProcess.NField.NFunction.NStrategy.NBeautyShop
{
	/// <summary>
	/// Strategy for the lens color tab. Like body, one list serves both genders, so list position
	/// and table order are the same number.
	/// </summary>
	class LensColor : IType, Swift.Infra.NFlyweight.IStrategy
	{
		public LensColor(){}
		public string Type
		{
			get
			{
				return "LensColor";
			}
		}

		public int GetIndividualCost( Flyweight flyweight, int order )
		{
			LensColorElement element;
			if( false == flyweight.LensColor.Tree.TryGetValue( order, out element ) )
			{
				UnityEngine.Debug.LogError("Not Contains Tree / order : " + order );
				return 0;
			}

			return element.Cost.Value;
		}

		public string GetLanguageName( Flyweight flyweight, int order )
		{
			LensColorElement element;
			if( false == flyweight.LensColor.Tree.TryGetValue( order, out element ) )
			{
				UnityEngine.Debug.LogError("Not Contains Tree / order : " + order );
				return string.Empty;
			}

			// Lens colors have no language name; the entry is named by the tab label and the number
			// its list title shows.
			return string.Format( "{0} {1}", GetLabel( flyweight ), order + 1 );
		}

		public string GetLabel( Flyweight flyweight )
		{
			return ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( "LensColorLabel" );
		}

		public void Initialize()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			field.BeautyShop.ShopType = NGameObject.NObject.NField.NControl.BeautyShop.EShop.LensColor;
			Restore();
		}

		/// <summary>
		/// Lens colors have no language name, so the item name goes back to the tab label.
		/// </summary>
		public void Restore()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			field.BeautyShop.Control.ItemName.SetText( ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( "LensColorLabel" ) );
		}

		/// <summary>
		/// Rebuilds the list as body does; each entry previews the player's head with those lenses.
		/// </summary>
		public void SetList( Flyweight flyweight )
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			UIBase.NComponent.CUIListNew uilist = field.BeautyShop.Control.List;

			uilist.RemoveAll();
			uilist.ResetPosition();

			field.BeautyShop.DicItem.Clear();

			NGameProcess.NField.NHandler.NControl.NBeautyShop.SelectItem selectEvent = new NGameProcess.NField.NHandler.NControl.NBeautyShop.SelectItem();
			Common.ESpendType spendType = Common.GetSpendType( flyweight );

			int order = 0;
			foreach( LensColorElement item in flyweight.LensColor.List )
			{
				UIBase.NObject.NList.UIListItem uiListItem = uilist.Add( new UIBase.NComponent.NList.ListItem(), false );
				NGameObject.NControl.NBeautyShop.ListItem listItem = uiListItem.GetComponent<NGameObject.NControl.NBeautyShop.ListItem>();

				bool isOwn = Logic.Static.Entity.User.Property.Player.LensColor == item.Flyweight.Flyweight;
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
				listItem.SetTitle( ( order + 1 ).ToString() );

				// Only an individual price shows the cost label, and the preview then sits on top.
				bool showCost = Common.ESpendType.IndividualCrystal == spendType;
				listItem.Cost.gameObject.SetActive( showCost );
				if( showCost )
				{
					listItem.Cost.SetText( item.Cost.Value.ToString(), false );
				}
				UIBase.NComponent.CUISprite attach = showCost ? listItem.AttachPointTop : listItem.AttachPointBottom;

				CharacterDrawData drawData = Common.CreateBaseDrawData();
				drawData.LensColorFlyweight = item.Flyweight.Flyweight;

				NGameObject.NObject.NField.NControl.BeautyShop.Item beautyShopItem = new NGameObject.NObject.NField.NControl.BeautyShop.Item();
				beautyShopItem.DataOrder = order;
				beautyShopItem.DrawData = drawData;
				beautyShopItem.listItem = listItem;
				beautyShopItem.IsOwn = isOwn;
				field.BeautyShop.DicItem.Add( order, beautyShopItem );

				Common.CreateHead( drawData, attach.gameObject, attach.Sprite );

				order++;
			}
			uilist.Sort();
		}

		/// <summary>
		/// True when the player still has the first (basic) color of the list.
		/// </summary>
		public bool IsEquiped( Flyweight flyweight )
		{
			LensColorElement element = flyweight.LensColor.List.First();
			return Logic.Static.Entity.User.Property.Player.LensColor == element.Flyweight.Flyweight;
		}
	}
}
