/*
 * Shows a dummy pet, and optionally its equipment, in the store preview box. PetItemFly and
 * PetEquipFlyweght hold the selected items, and DrawDummyPet turns them into a creature under
 * AttachPoint. Each draw destroys the previous creature and spawns a fresh one, then attaches the
 * equipment only if PetEquipCheck finds the pet's dummy equip code among the item's codes. The
 * creature is then scaled for the UI camera. AttachPoint must be assigned before drawing.
 */
using NBase.NObject;
using System.Collections.Generic;
using UIBase;
using UnityEngine;

namespace NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox
{
    public class Pet
    {
        public bool PreviewPet = false;
        public bool PreviewPetEquip = false;

        /// <summary>
        /// The spawned dummy creature; at most one exists at a time because DrawDummyPet and
        /// PetInit destroy it before replacing or clearing it.
        /// </summary>
        private NGameObject.NObject.Creature petCreature = null;
        public UISprite AttachPoint;

        public Pet()
        {
            Init();
        }

        public ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight PetItemFly
        {
            get;
            set;
        }

        public ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight PetEquipFlyweght
        {
            get;
            set;
        }

        //--------------------------------------------------------------------------------------
        // 초기화
        //--------------------------------------------------------------------------------------
        public void Init()
        {
            // Equipment is cleared first because PetEquipInit works through petCreature, which
            // PetInit then destroys and nulls.
            PetEquipInit();
            PetInit();
        }

        public void PetInit()
        {
            PetItemFly = null;

            if( petCreature != null)
            {
                // Destroys the creature's GameObject and drops the reference, so a later
                // PetEquipInit returns early.
                UnityEngine.GameObject.Destroy(petCreature.GameObject);
                petCreature = null;
            }
        }

        public void PetEquipInit()
        {
            PetEquipFlyweght = null;

            // Clears the stored equip item even when there is no creature or no equipment on it to
            // strip.
            if (petCreature == null)
            {
                return;
            }

            if(petCreature.PetEquip == null)
            {
                return;
            }

            petCreature.PetEquip = null;
            petCreature.ClearResource(petCreature.DummyEquipNode);
        }

        /// <summary>
        /// Returns true only when a pet item is selected and the equip item's EquipCodeTree has a
        /// value whose Code equals the pet's dummy equip code. A null equip item, a missing pet or
        /// no match all give false.
        /// </summary>
        public bool PetEquipCheck(ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight petEquipFlyweght)
        {
            if(petEquipFlyweght == null)
            {
                return false;
            }

            if(PetItemFly == null)
            {
                return false;
            }

            Logic.NTable.NFlyweight.NItem.PetEquipCode.BinaryFlyweight itemPetDummyEquipCode = PetItemFly.Logic.Pet.DummyCode.Pet.EquipCode;

            foreach ( KeyValuePair<Logic.NTable.NFlyweight.NItem.PetEquipCode.BinaryFlyweight, Logic.NTable.NFlyweight.NItem.PetEquipCode.BinaryFlyweight> pairEquipCode in petEquipFlyweght.Logic.PetEquip.EquipCodeTree)
            {
                if(itemPetDummyEquipCode.Code == pairEquipCode.Value.Code)
                {
                    return true;
                }
            }

            return false;
        }

        public void DrawDummyPet()
        {
            // 아이템을 생성하지 않았을 시
            if (PetItemFly == null)
            {
                return;
            }

            // The old creature is always destroyed before spawning, so each draw starts from a
            // creature without equipment.
            if (petCreature != null)
            {
                UnityEngine.GameObject.Destroy(petCreature.GameObject);
                petCreature = null;
            }

            ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight itemDummyFlyweight = PetItemFly.Logic.Pet.DummyCode.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
            int layer = LayerMask.NameToLayer("UIMain");

            // Spawns on the UIMain layer under AttachPoint, so this needs AttachPoint set first
            // (ViewBox.SetAttachPoint does it).
            this.petCreature = NGameProcess.NCreature.Dummy.AddCreatureComponent(this.AttachPoint.gameObject, itemDummyFlyweight, false, layer, this.AttachPoint, 200);

            if (PetEquipFlyweght == null)
            {
                petCreature.PetEquip = null;
                petCreature.ClearResource(petCreature.DummyEquipNode);
            }
            else
            {
                // A failed check leaves the freshly spawned creature without equipment and
                // PetEquip unset.
                bool check = PetEquipCheck(PetEquipFlyweght);

                if(check == true)
                {
                    petCreature.SetResource(PetEquipFlyweght.PetEquip.AssetFlyweight, petCreature.DummyEquipNode, 200);
                    petCreature.PetEquip = new NGameObject.NObject.Creature.TPetEquip();
                    petCreature.PetEquip.EquipCode = PetItemFly.Logic.Pet.DummyCode.Pet.EquipCode;
                }
            }

            // Ui 해상도의 조절 처리
            if (UIMain.Instance.CameraManager.UiPixelResizeCtrl)
            {
                // Starts from scale (2, 2). If the fractional part of UiRatio is within 0.15 of a
                // whole number, it divides by the rounded ratio and multiplies by the camera's
                // orthographic size. Example: UiRatio 2.9 gives resizeValue 2, extra 0.9, so 3,
                // and with ortho 1.5 the scale is 2 / 3 * 1.5 = 1. With UiRatio 2.5 it stays at 2.
                float cameraOrtho = UIMain.Instance.CameraManager.MainCamera.orthographicSize;

                float resizeValue = (int)(UIMain.Instance.CameraManager.UiRatio / 1.0f);
                float extra = UIMain.Instance.CameraManager.UiRatio % 1.0f;
                if (extra >= 0.85f)
                    resizeValue++;

                petCreature.GameObject.transform.localScale = new Vector3(2, 2, 1);

                // With a negative orthographic size the ratio multiplies instead of dividing.
                // Multiplying by a negative size also flips the sign of x and y.
                if (cameraOrtho < 0.0f)
                {
                    if (extra <= 0.15 || extra >= 0.85f)
                    {
                        petCreature.GameObject.transform.localScale *= resizeValue;
                        petCreature.GameObject.transform.localScale *= cameraOrtho;
                    }
                }
                else
                {
                    if (extra <= 0.15 || extra >= 0.85f)
                    {
                        petCreature.GameObject.transform.localScale /= resizeValue;
                        petCreature.GameObject.transform.localScale *= cameraOrtho;
                    }
                }

                // z is reset to 1 so the scaling above only affects x and y.
                petCreature.GameObject.transform.localScale = new Vector3(petCreature.GameObject.transform.localScale.x, petCreature.GameObject.transform.localScale.y, 1.0f);
            }
            else
                petCreature.GameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);

            // Placed at the attach point's origin, pulled to z = -2.
            petCreature.GameObject.transform.localPosition = new Vector3(0, 0, -2);
        }
    }
}
