/*
 * Shows a dummy pet, optionally wearing pet equipment, in the shop cart preview. PetItemFly and
 * PetEquipFlyweght hold the chosen pet and equipment items. DrawDummyPet destroys any earlier
 * dummy, creates a new creature under AttachPoint, and adds the equipment only when PetEquipCheck
 * finds it compatible with the pet; it then scales and places the dummy. PetInit and PetEquipInit
 * clear the selections and the shown pet or its gear. Init runs PetEquipInit first because PetInit
 * destroys the creature that PetEquipInit works on.
 */
using System;
using UnityEngine;
using NGameObject.NObject;
using Logic.NTable.NFlyweight.NItem;
using NGameObject.NObject.NField;
using NGameObject.NObject.NCreature;
using ClientLogic.Table.NFlyweight;
using ClientLogic.Table.NFlyweight.NDummy;
using Logic.NFeature;



namespace NGameObject.NControl.NCristalShop.NCart.NPreviewDraw
{
    public class Pet
    {

        public Pet()
        {
            Init();
        }

        public bool PreviewPet = false;
		public bool PreviewPetEquip = false;
		
        /// <summary>
        /// The dummy currently shown; its GameObject is destroyed whenever it is replaced or
        /// cleared.
        /// </summary>
        private NGameObject.NObject.Creature petCreature = null;
        public UISprite AttachPoint;
		public ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight PetItemFly { get; set; }
		public ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight PetEquipFlyweght { get; set; }

        public void Init()
        {
            PetEquipInit();
            PetInit();
        }
        
        public void PetInit()
        {
        	PetItemFly = null;
            if (petCreature != null)
            {
                UnityEngine.Object.Destroy(petCreature.GameObject);
                petCreature = null;
            }
        }

        public void PetEquipInit()
        {
        	PetEquipFlyweght = null;
        	if(petCreature == null)
        	{
        		return;
        	}
        	
        	if(petCreature.PetEquip == null)
        	{
        		return;
        	}
        	// The equip data and its visual node are cleared only when equipment is actually set
        	// on a live dummy.
        	petCreature.PetEquip = null;
	        petCreature.ClearResource(petCreature.DummyEquipNode);
        }
        
        public bool PetEquipCheck()
        {
            // 펫이 없으면 페팩도 없는 것
            if( PetItemFly == null )
            {
                return false;
            }

            // pet에서 장착 가능한 equip code 목록
			Logic.NTable.NFlyweight.NItem.PetEquipCode.BinaryFlyweight petEquipCodeFly = PetItemFly.Logic.Pet.DummyCode.Pet.EquipCode;

            // equip에 pet에서 장착 가능한 equip code
            foreach (var keyValue in PetEquipFlyweght.Logic.PetEquip.EquipCodeTree)
            {
            	var equipCodeFly = keyValue.Value;
            	if(petEquipCodeFly.Code == equipCodeFly.Code)
            	{
            		return true;
            	}
            }

            return false;
        }


        public void DrawDummyPet()
        {
        	// 펫이 없으면 더미도 없는 것
            if(PetItemFly == null)
            {
                return;
            }

            // Replaces rather than adds: any earlier dummy is destroyed before the new one is
            // built.
            if (petCreature != null)
            {
                UnityEngine.Object.Destroy(petCreature.GameObject);
                petCreature = null;
            }

            var petFlyweight = PetItemFly.Logic.Pet.DummyCode.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;

            // Built on the UIMain layer under AttachPoint, so AttachPoint must be assigned before
            // drawing.
            petCreature = NGameProcess.NCreature.Dummy.AddCreatureComponent(AttachPoint.gameObject, petFlyweight, false
            	, UnityEngine.LayerMask.NameToLayer("UIMain"), AttachPoint, 200);

            if(PetEquipFlyweght == null)
            {
                petCreature.PetEquip = null;
                petCreature.ClearResource(petCreature.DummyEquipNode);
            }
            else
            {
                // If the equipment does not fit this pet, PetEquip stays unset on the new dummy
                // and it is drawn without gear.
                var isCheck = PetEquipCheck();
                if ( isCheck )
                {
                    petCreature.SetResource(PetEquipFlyweght.PetEquip.AssetFlyweight, petCreature.DummyEquipNode, 200, null);
                    petCreature.PetEquip = new NGameObject.NObject.Creature.TPetEquip();
                    petCreature.PetEquip.EquipCode = PetItemFly.Logic.Pet.DummyCode.Pet.EquipCode;
                }
            }

            // Pixel 강제 보정
            if (UIBase.UIMain.Instance.CameraManager.UiPixelResizeCtrl)
            {
                // PixelResize에 의해서 설정된 UIRoot Scale 배율
                float resizeSize = UIBase.UIMain.Instance.CameraManager.MainCamera.orthographicSize;
                
                // 좌표 비율 수정(찌그러짐 수정을 위해)
                float ratio = (int) (UIBase.UIMain.Instance.CameraManager.UiRatio / 1.0f);
                // remainder is the fractional part of UiRatio. Together with the whole part taken
                // above, 2.9 gives ratio 3 and 2.5 stays at 2.
                float remainder = UIBase.UIMain.Instance.CameraManager.UiRatio % 1.0f;
                if (remainder >= 0.85)
                    ratio += 1;

                // Base scale of 2, before the pixel correction below.
                petCreature.GameObject.transform.localScale = new Vector3(2.0f, 2.0f, 1.0f);

                // ratio는 나눠주고 UIRoot의 배율은 곱해준다.
                if(resizeSize < 0)
                {
                    // With a negative orthographic size, the scale is multiplied by ratio instead
                    // of divided. Multiplying by the negative size also flips the sign of x, y and
                    // z.
                    if (remainder <= 0.15 || remainder >= 0.85)
                    {
                        petCreature.GameObject.transform.localScale *= ratio;
                        petCreature.GameObject.transform.localScale *= resizeSize;
                    }
				}
                else
                {
                    // Correction applies only when UiRatio is within 0.15 of a whole number. For
                    // 2.05, ratio is 2; with resizeSize 1 the scale of 2 becomes 1. For 2.5 it
                    // stays at 2.
                    if (remainder <= 0.15 || remainder >= 0.85)
                    {
                        petCreature.GameObject.transform.localScale /= ratio;
                        petCreature.GameObject.transform.localScale *= resizeSize;
                    }
				}

	            // z is reset to 1 because the vector multiplications above also scaled it.
	            petCreature.GameObject.transform.localScale = new Vector3(petCreature.GameObject.transform.localScale.x , petCreature.GameObject.transform.localScale.y , 1.0f);				
			}
            else
            {
                // Without pixel correction, a fixed scale of 1.5 is used.
                petCreature.GameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
            }


            petCreature.GameObject.transform.localPosition = new Vector3(0, 0, -2);
        }
    }
}
