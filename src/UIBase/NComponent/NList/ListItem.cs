/*
 * Stores a list entry's size, an optional UIListItem link and a CenterAlign flag, all settable;
 * size stays zero unless given to the constructor.
 */
using UnityEngine;
using UIBase.NObject.NList;

namespace UIBase.NComponent.NList 
{
	public class ListItem
	{
		private UIBase.NObject.NList.UIListItem _item;
		
		public ListItem() {}
	
		public ListItem(Vector2 size)
		{
			_size = size;
		}

		public UIBase.NObject.NList.UIListItem Item
		{
			get { return _item; }
			set { _item = value; }
		}

		private Vector2 _size = Vector2.zero;
		public Vector2 Size
		{
			get { return _size; }
			set { _size = value; }
		}

		public bool CenterAlign = true;
	}
}
