/*
 * Holds the vehicle item chosen in the shop cart and applies it to the preview character.
 * SetVehicleItemFly replaces the selection. DrawDummyVehicle passes the item's vehicle entry to
 * the character's vehicle update, or passes null when nothing is selected.
 */
using UnityEngine;
using NGameObject.NObject;
using NGameProcess.NCreature;
using UnityEngine;



namespace NGameObject.NControl.NCristalShop.NCart.NPreviewDraw
{
	public class Vehicle
	{
		public Vehicle()
		{
            Init();
        }
        public bool Preview = false;
        public UISprite AttachPoint;
		public ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight VehicleItemFly { get; set; }



		//===============================================================
		public void Init()
		{
            VehicleItemFly = null;
		}

		//---------------------------------------------------------------
		public void SetVehicleItemFly(ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight clientItemFly)
		{
            Init();
			VehicleItemFly = clientItemFly;
		}

		//---------------------------------------------------------------
		public void DrawDummyVehicle(NGameObject.NObject.Creature pcCreature)
		{
            // An empty selection is still passed on, with null as the vehicle.
            if (VehicleItemFly == null)
            {
                // Vehicle 변경
                NGameProcess.NCreature.Character.UpdateVehicle(pcCreature, null);
                return;
            }
            ClientLogic.Table.NFlyweight.NVehicle.Vehicle.BinaryFlyweight vehicleFly = VehicleItemFly.Vehicle.Code;
            NGameProcess.NCreature.Character.UpdateVehicle(pcCreature, vehicleFly);
        }
	}
}
