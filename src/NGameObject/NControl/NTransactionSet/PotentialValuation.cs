/*
 * Manages a selection of up to five bag items for potential valuation. The selection is mirrored
 * in three places: the SelectList data, the select marks on bag slots, and the rows of ItemList.
 * SelectItem toggles an item: adding appends one row, while removing clears the list and rebuilds
 * rows from what remains. ItemCount and the Count text track the selection separately from
 * selectList.Count, and the Empty object is shown when ItemCount reaches zero. State, the item
 * queue and the scroll timing fields are kept here for other code to drive.
 */
using UnityEngine;
using System.Collections;

namespace NGameObject.NControl.NTransactionSet
{
	public class PotentialValuation : MonoBehaviour 
	{
		private ushort listKeyIndex;
		public ushort ListKeyIndex
		{
			// Each read returns the current key and then advances it, so every read hands out a
			// new key: 0, then 1, and so on, wrapping after 65535.
			get {return listKeyIndex++;}
		}
		
		public long Metho { get; set; }
		public int ItemCount { get; set; }
		
		public enum ValuationState
		{
			Ready = 0,
			Start,
			NextItemStart,
			Processing,
			ScrollUp,
			ShowComplete,
			Complete,
		}
		
		public UIBase.NComponent.CUIListNew ItemList;
		public UIBase.NComponent.CUIButton Btn_Valuation;
		public UIBase.NComponent.CUIText ValuationText;
		public UIBase.NComponent.CUIText Count;
		public UIBase.NComponent.CUIText Price;
		public GameObject InputBlockForward;
		public GameObject Empty;
		[HideInInspector]
		public float accum;
		[HideInInspector]
		public Vector3 FromPosition;
		[HideInInspector]
		public float duration = 0.2f;
		[HideInInspector]
		public Vector2 FromClipOffset;
		
		[HideInInspector]
		public ItemData ProcessingItem;
		
		[HideInInspector]
		public ValuationState State;
		
		private NGameObject.NControl.NTransactionSet.NItemShop.SelectList selectList = new NGameObject.NControl.NTransactionSet.NItemShop.SelectList();
		
		public NGameObject.NControl.NTransactionSet.NItemShop.SelectList SelectList
		{
			get { return selectList; }
		}
		
		public System.Collections.Generic.Queue< ItemData > queValuableItem = new System.Collections.Generic.Queue<ItemData>();
		
		/// <summary>
		/// Pairs a logic item with its UI list entry.
		/// </summary>
		public class ItemData
		{	
			public Logic.NFeature.Item LogicItem;
			public UIBase.NComponent.NList.ListItem UIItem;
			
			public ItemData( Logic.NFeature.Item logicItem, UIBase.NComponent.NList.ListItem uiItem)
			{	
				LogicItem = logicItem;
				UIItem = uiItem;
			}
		}
		
		public void SelectItem(Logic.NFeature.Item item)
		{
			// The item's table data gives the bag place and package, which are needed to find the
			// bag slot whose select mark must change.
			NGameObject.NObject.NStatic.NBag.Place place = NGameObject.NObject.Static.Instance.Global.Bag.Search( item.Base.Flyweight.Package.Place.Flyweight );
			
			NGameObject.NObject.NStatic.NBag.Package package = place.Search(item.Base.Flyweight.Package.Code.Value);
			
			if( selectList.IsContains(item) == true)
			{
				//에디터 리스트 상태 값 갱신
				uint positionIndex;
				bool isSuccessful = package.SearchPosition(item.Base.ItemNo, out positionIndex);
				
				// If the item's position is not found, the method returns before touching the mark
				// or the selection.
				if(isSuccessful == false)
					return;
				
				BagSlot ui = NGameObject.NObject.Static.Instance.Field.Bag.Control.bag.GetListItem( (int)positionIndex );
				
				
				if(ui != null)
					ui.SelectMark.SetActive(false);
				
				
				//자료구조에서 갱신
				selectList.Remove(item);

				// Rows are not removed one at a time. The list is emptied and each remaining item
				// gets a new row, in selection order.
				ReflashTab();
				
				ushort i = 0;
				foreach(Logic.NFeature.Item cell in selectList.ItemList.List)
				{
					AddSlotItem( cell );
					i++;
				}
				
				ItemList.ResetPosition();
				ItemList.Sort();
				
				ItemCount--;
				//에디터 개수 텍스트 갱신
				Count.SetText( ItemCount.ToString() + "/5" );
				
				if(ItemCount == 0)
				{
					Empty.SetActive(true);
				}

			}
			else
			{
				// The limit checks selectList.Count, while the displayed count comes from
				// ItemCount.
				if(selectList.Count >= 5)
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ValuationList_Full");
					return;
				}
				
				//에디터 리스트 상태 값 갱신
				uint positionIndex;
				bool isSuccessful = package.SearchPosition(item.Base.ItemNo, out positionIndex);
				
				if(isSuccessful == false)
					return;
				
				BagSlot ui = NGameObject.NObject.Static.Instance.Field.Bag.Control.bag.GetListItem( (int)positionIndex );
				
				if(ui != null)
					ui.SelectMark.SetActive(true);
				
				// Each insert takes a fresh key, so keys keep rising even after removals.
				ushort key = ListKeyIndex;
				int cruchableItem = 1;
				selectList.Insert( key, item, cruchableItem);
				
				int positionIndex2 = selectList.Count - 1;

				AddSlotItem( item);
				
				ItemList.ResetPosition();
				ItemList.Sort();
				
				Price.SetText( Metho );
				
				ItemCount++;
				//에디터 개수 텍스트 갱신
				Count.SetText( ItemCount.ToString() + "/5" );
				
				if(ItemCount == 1)
				{
					Empty.SetActive(false);
				}
			}
		}
		
		public void ReflashTab()
		{
			//리스트 삭제
			UIScrollView scroll = ItemList.GetComponentInChildren< UIScrollView >();
			// Stops the scroll view's spring motion before the rows are removed.
			scroll.DisableSpring();
			
			ItemList.RemoveAll();
		}
		
		/// <summary>
		/// Adds one row and shows the Item variant that matches the item's equipment grade. Grade
		/// type 2 picks listItem[0] and 3 picks listItem[1], so the grade must be at least 2 and
		/// within the number of variants.
		/// </summary>
		private void AddSlotItem( Logic.NFeature.Item logicItem )
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = logicItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

			UIBase.NComponent.NList.ListItem uiItem = new UIBase.NComponent.NList.ListItem();
			
			UIBase.NObject.NList.UIListItem activeUIItem = ItemList.Add( uiItem, false );

			NGameObject.NControl.NTransactionSet.NPotentialValuation.PotentialMultiItem multiPotential = activeUIItem as NGameObject.NControl.NTransactionSet.NPotentialValuation.PotentialMultiItem;
			
			string str = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( flyweight.Language);
			
			multiPotential.Initialize();
			
			int multiIndex = (int)flyweight.Equip.Grade.type - 2;
			NGameObject.NControl.NTransactionSet.NPotentialValuation.Item item = multiPotential.listItem[multiIndex];
			
			item.gameObject.SetActive(true);
			item.ItemIcon.SetSpriteCustomSize( flyweight.IconName, 2 );
			item.SetName(str);
			
			multiPotential.ActiveItem = item;
			
			BoxCollider col = uiItem.Item.GetComponent<BoxCollider>();
			// The row's collider and list size come from the chosen variant's DefaultSize, so the
			// list lays the row out at that variant's size.
			col.size = new Vector3( multiPotential.ActiveItem.DefaultSize.x, multiPotential.ActiveItem.DefaultSize.y, 1.0f );
			uiItem.Size = new Vector3( multiPotential.ActiveItem.DefaultSize.x, multiPotential.ActiveItem.DefaultSize.y, 1.0f );
			
			// Only the first row sets the list's start position, taken from its variant.
			if(ItemList.Count == 1)
			{
				NGameObject.NControl.NTransactionSet.NPotentialValuation.Item activeUIItemTempRef =  multiPotential.ActiveItem as NGameObject.NControl.NTransactionSet.NPotentialValuation.Item;
				
				ItemList.StartLocalPosition = activeUIItemTempRef.StartLocalPosition;
			}
			
			
		}
		
	}
}
