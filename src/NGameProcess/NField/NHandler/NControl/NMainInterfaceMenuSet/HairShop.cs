using Common;
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NGuild;
using NGameObject.NObject.NField.NControl;
using NGameObject.NResource;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using UnityEngine;
using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
	public class HairShop : NBase.NObject.IHandler
	{
		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			if (World.IsInstance(Logic.Static.Entity.User.Property.World.Flyweight))
			{
				SystemMessage.Notify("BeautyShop_UnavailableWorld");
				return;
			}

			NFunction.BeautyShop.OpenEnterPopup(Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance.BinaryContainer.SearchCode("BeautyShop_Natalie_Warp"), true);
		}
	}
}
