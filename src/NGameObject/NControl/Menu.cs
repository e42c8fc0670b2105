/*
 * Describes the main menu's top and bottom button slots and looks them up by type. Each Slot ties
 * an EType and a menu category to its GameObject, new mark, required-level text, button and
 * visibility flyweight. GetSlot reads from the tree dictionary, which this class exposes through
 * Tree but never fills, so entries must be added there before any lookup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Swift.Infra;
using UIBase;
using UIBase.NComponent;
using ClientLogic.Table.NFlyweight.NMenuVisible;

namespace NGameObject.NControl
{
	public class Menu : IControl
	{		
		#region Type
		[Serializable]
		public class Slot
		{
			#region System
			public Slot()
			{
			}
			#endregion

			public EType Type;
			public MenuVisible.ECategory MenuCategory;
			public GameObject GameObject;
			public GameObject NewMark;
			public CUIText RequiredLevel;
			public CUIButton Button;
			public MenuVisible.Flyweight MenuFlyweight { get; set; }
		}

		/// <summary>
		/// Values run from Skill = 0 up to Option in declaration order, and they serve as the keys
		/// of the tree dictionary.
		/// </summary>
		public enum EType 
		{ 
			Skill = 0, 
			Quest, 
			Duty, 
			Event, 
			Bag, 
			Mail, 
			QuickContent,
			CrystalShop,
			QuickShop,
			Package,
			Auction,
			Friend,
			Guild,
			Ranking,
			Option,
		}
		#endregion


		#region Member Variable
		public CUISprite TopBackground;
		public CUISprite BottomBackground;
		public CUIButton BackButton;
		
		public List<Slot> TopContainer = null;			// container of the buttons in menu
		public List<Slot> BottomContainer = null;			// container of the buttons in menu
		
		public GameObject InvenFullMark;

		private Dictionary<EType, Slot> tree = new Dictionary<EType, Slot>();
		public Dictionary<EType, Slot> Tree
		{
			get { return tree; }
		}
		#endregion
		
		
		#region Function
		public override void SetBackButton()
        {
        }

        public override void SetTutorial()
        {
        }
		
		/// <summary>
		/// Asserts that the type is registered. If the assert does not halt execution, a missing
		/// type returns the null that TryGetValue leaves in retSlot.
		/// </summary>
		public Slot GetSlot( EType type )
		{
			bool exist;
			Slot retSlot;

			exist = tree.TryGetValue( type, out retSlot ) ;
			Trace.Assert( exist );

			return retSlot;
		}
		#endregion
	}
}
