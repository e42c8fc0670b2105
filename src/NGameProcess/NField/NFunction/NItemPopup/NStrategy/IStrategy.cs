/*
 * Flyweight strategy for item popups: from a popup Info it picks a PopupType and a
 * BtnUseHandleType, and from a table item flyweight, reached through the inner Item alias, it
 * gives a description and a required level.
 */
using PopupType = NGameObject.NControl.NItemPopup.Types.PopupType;
using Info = NGameObject.NControl.NItemPopup.NData.Info;

namespace NGameProcess
{
    namespace NField
    {
        namespace NFunction
        {
            namespace NItemPopup
            {
                namespace NStrategy
                {
                    using Item = Logic.NTable.NFlyweight.NItem.Item;
                    public interface IStrategy : Swift.Infra.NFlyweight.IStrategy
                    {
                        PopupType GetPopupType(Info info);
                        BtnUseHandleType GetBtnUseHandle(Info info);
                        string GetDescription(Item.BinaryFlyweight itemFlyweight);
                        /// <summary>
                        /// Because requiredLevel is an out parameter, every implementation must
                        /// assign it before returning, whatever bool it returns.
                        /// </summary>
                        bool GetRequiredLevel(Item.BinaryFlyweight itemFlyweight, out int requiredLevel);
                    }
                }
            }
        }
    }
}
