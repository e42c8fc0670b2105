/*
 * Holds the vehicle item chosen in the store preview and applies it to the preview character.
 * DrawDummyVehicle passes the item's vehicle code to UpdateVehicle. With no item selected, it
 * passes null, which lets the same call clear a vehicle left over from an earlier draw.
 */
using UnityEngine;

namespace NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox
{
    public class Vehicle
    {
        public bool Preview = false;

        public UISprite AttachPoint;

        public Vehicle()
        {
            Init();
        }

        // 클라이언트 아이템 플라이급
        public ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight VehicleItemFly
        {
            get;
            set;
        }

        //--------------------------------------------------------------------------------------
        // 초기화
        //--------------------------------------------------------------------------------------
        public void Init()
        {
            VehicleItemFly = null;
        }

        /// <summary>
        /// Clears through Init and then stores the new item. Passing null leaves the preview with
        /// no vehicle.
        /// </summary>
        public void SetVehicleItemFly(ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight clientItemFly)
        {
            Init();

            VehicleItemFly = clientItemFly;
        }

        public void DrawDummyVehicle(NGameObject.NObject.Creature pcCreature)
        {
            if (VehicleItemFly == null)
            {
                NGameProcess.NCreature.Character.UpdateVehicle(pcCreature, null);
                return;
            }

            ClientLogic.Table.NFlyweight.NVehicle.Vehicle.BinaryFlyweight itemVehicleCode = VehicleItemFly.Vehicle.Code;

            NGameProcess.NCreature.Character.UpdateVehicle(pcCreature, itemVehicleCode);
        }
    }
}
