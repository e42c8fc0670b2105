using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ClientLogic.Table.NFlyweight.NLanguage;

namespace NGameObject.NControl.NGacha
{
	/// <summary>
	/// Shows the cards of a ten-item draw one after another; the result popup's listItem must be
	/// filled before Co is started, one item per card.
	/// </summary>
	public class TenTimeGacha : MonoBehaviour
	{
		public List<Card>	CardList;

		/// <summary>
		/// Seconds between two cards turning up.
		/// </summary>
		public float		CardInterval = 0.2f;

		/// <summary>
		/// Keyboard input and the popup's buttons stay locked until the last card is shown.
		/// </summary>
		public IEnumerator Co()
		{
			NBase.NProcess.NUpdater.Keyboard.Lock();

			NGameObject.NObject.Field Scene = NGameObject.NObject.Static.Instance.Field;
			GachaResultPopup Control	= Scene.GachaResultPopup.Control;

			Control.ButtonConfirm.Disable();
			Control.ButtonRetry.Disable();
			Control.UnderFrame.SetActive( false );

			Clear();

			// Cards beyond the drawn items stay hidden.
			for ( int i = 0; i < CardList.Count && i < Control.listItem.Count; ++i )
			{
				yield return new WaitForSeconds( CardInterval );

				SetCard( CardList[i], Control.listItem[i] );
				CardList[i].gameObject.SetActive( true );
			}

			Control.ButtonConfirm.Enable();
			// A free draw offers no retry.
			if ( false == Scene.Gacha.Control.currentGachaShopFly.Free.Value )
				Control.ButtonRetry.Enable();

			Control.UnderFrame.SetActive( true );
			NBase.NProcess.NUpdater.Keyboard.Unlock();
		}

		/// <summary>
		/// The card shows the item's icon, name, part and level; the grade mark and upgrade count
		/// only for equipment that has them.
		/// </summary>
		private void SetCard( Card card, Logic.NFeature.Item item )
		{
			Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = item.Base.Flyweight;
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight clientItemFlyweight = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

			card.Icon.SetSprite( clientItemFlyweight.IconName );
			card.ItemName.SetText( Language.Static.Instance.GetMessage( clientItemFlyweight.Language ) );

			bool equip = false == clientItemFlyweight.Equip.Null;
			card.ItemType.gameObject.SetActive( equip );
			card.ItemLevel.gameObject.SetActive( equip );
			card.Grade.gameObject.SetActive( equip && null != clientItemFlyweight.Equip.Grade );
			card.Upgrade.gameObject.SetActive( equip && 0 < item.Equip.Count );
			if ( false == equip )
				return;

			string partsName = Language.Static.Instance.GetMessage( clientItemFlyweight.Equip.Parts.Language.Value );
			card.ItemType.SetText( string.Format( Language.Static.Instance.GetMessage( "GachaResultPopup_Item_Type" ), partsName ) );
			card.ItemLevel.SetText( string.Format( Language.Static.Instance.GetMessage( "GachaResultPopup_Item_Level" ), itemFlyweight.Equip.Level ) );
			card.Upgrade.SetText( item.Equip.Count.ToString() );
			if ( null != clientItemFlyweight.Equip.Grade )
				card.Grade.SetSprite( clientItemFlyweight.Equip.Grade.IconName.Value );
		}

		/// <summary>
		/// Hides every card; can be called more than once.
		/// </summary>
		public void Clear()
		{
			foreach ( Card card in CardList )
				card.gameObject.SetActive( false );
		}
	}
}
