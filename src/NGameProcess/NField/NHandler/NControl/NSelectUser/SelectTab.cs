/*
 * Switches the user popup between its item, pet and jewel panels. The chosen tab comes from
 * UIBase's Temp key. The matching panel is activated and the other two hidden, and the three tab
 * buttons are set so only the chosen one is marked on.
 */
namespace NGameProcess.NField.NHandler.NControl.NSelectUser
{
    using NGameObject;
    using NGameObject.NObject;
    using NGameProcess.NField.NFunction.NResource.NUI;

    /// <summary>
    /// 탭이 선택되었다.
    /// </summary>
    public class SelectTab : global::NBase.NObject.IHandler
    {
        // 생성자들 모임

        public SelectTab()
        {
        }

        // 이벤트 핸들러들 모임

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
            Field field = Static.Instance.Field;

            // 선택된 정보
            NGameObject.NControl.SelectUser.ETab type = (NGameObject.NControl.SelectUser.ETab)(int)UIBase.NComponent.Static.Instance.Temp.Key;
            
            // 비교
            NGameObject.NControl.SelectUser objectControl = field.SelectUser.Control;
            // Key is unboxed as int before the enum conversion, so it must hold a boxed int; a key
            // matching none of the three tabs leaves panels and buttons as they are.
            if (type == NGameObject.NControl.SelectUser.ETab.Item)
            {
                // Panel visibility and button state are set together in each branch, so the shown
                // panel and the marked button stay in step.
                objectControl.EquipInfo.gameObject.SetActive(true);
                objectControl.PetInfo.gameObject.SetActive(false);
                objectControl.JewelInfo.gameObject.SetActive(false);

                // The first SetState argument marks the chosen tab; the second is true in every
                // call.
                objectControl.Info.BtnItemInfo.SetState(true, true);
                objectControl.Info.BtnPetInfo.SetState(false, true);
                objectControl.Info.BtnJewelInfo.SetState(false, true);
            }
            else if (type == NGameObject.NControl.SelectUser.ETab.Pet)
            {   
                objectControl.EquipInfo.gameObject.SetActive(false);
                objectControl.PetInfo.gameObject.SetActive(true);
                objectControl.JewelInfo.gameObject.SetActive(false);

                objectControl.Info.BtnItemInfo.SetState(false, true);
                objectControl.Info.BtnPetInfo.SetState(true, true);
                objectControl.Info.BtnJewelInfo.SetState(false, true);

            }
            else if (type == NGameObject.NControl.SelectUser.ETab.Jewel)
            {
                objectControl.EquipInfo.gameObject.SetActive(false);
                objectControl.PetInfo.gameObject.SetActive(false);
                objectControl.JewelInfo.gameObject.SetActive(true);

                objectControl.Info.BtnItemInfo.SetState(false, true);
                objectControl.Info.BtnPetInfo.SetState(false, true);
                objectControl.Info.BtnJewelInfo.SetState(true, true);
            }
        }
    }
}
