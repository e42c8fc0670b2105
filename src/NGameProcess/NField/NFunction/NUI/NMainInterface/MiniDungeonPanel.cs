/*
 * Shows, hides and fills the main interface's mini-dungeon side panel, which has two levels of
 * visibility. Open and Close drive the outer game object together with the side panel container's
 * flag. Enable and Disable drive the inner Panel together with the toggle button's state. Open
 * always shows the outer object and then sets the inner state from its argument, while Close hides
 * both. Each Enable refreshes the buff icons from the user's mini-dungeon property.
 */
namespace NGameProcess.NField.NFunction.NUI.NMainInterface
{
    using Logic.NFeature;
    using User = Logic.NFeature.User;
    using NGameObject.NObject;
    using UIBase.NComponent;

    static public class MiniDungeonPanel
    {
        /// <summary>
        /// The argument only decides whether the inner panel starts expanded; the outer object is
        /// shown either way.
        /// </summary>
        static public void Open(bool enable)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NMainInterface.MiniDungeonPanel miniDungeonPanel =
                field.MainInterface.Control.MiniDungeonPanel;

            miniDungeonPanel.gameObject.SetActive(true);
            field.MainInterface.Control.SidePanelContainer.EnableMiniDungeonPanel = true;

            if (!enable)
            {
                Disable();
            }
            else
            {
                Enable();
            }
        }

        /// <summary>
        /// Hides the outer object and clears the container flag. Disable then collapses the inner
        /// panel and resets the toggle, so the next Open starts from a known state.
        /// </summary>
        static public void Close()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NMainInterface.MiniDungeonPanel miniDungeonPanel =
                field.MainInterface.Control.MiniDungeonPanel;

            miniDungeonPanel.gameObject.SetActive(false);
            field.MainInterface.Control.SidePanelContainer.EnableMiniDungeonPanel = false;
            Disable();
        }

        static public bool IsActive()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            return field.MainInterface.Control.MiniDungeonPanel.gameObject.activeSelf;
        }

        static public void Enable()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NMainInterface.MiniDungeonPanel miniDungeonPanel =
                field.MainInterface.Control.MiniDungeonPanel;

            miniDungeonPanel.Panel.SetActive(true);
            miniDungeonPanel.ToggleButton.SetState(true, true);
            UpdatePanel();
        }

        static public void Disable()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NMainInterface.MiniDungeonPanel miniDungeonPanel =
                field.MainInterface.Control.MiniDungeonPanel;

            miniDungeonPanel.Panel.SetActive(false);
            miniDungeonPanel.ToggleButton.SetState(false, true);
        }

        static public bool IsActivePanel()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            return field.MainInterface.Control.MiniDungeonPanel.Panel.activeSelf;
        }

        /// <summary>
        /// Closes first so the panel starts hidden, then assigns the toggle and buy handlers.
        /// </summary>
        static public void Initialize()
        {
            Close();

            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NMainInterface.MiniDungeonPanel miniDungeonPanel =
                field.MainInterface.Control.MiniDungeonPanel;

            miniDungeonPanel.ToggleButton.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterface.NMiniDungeonPanel.Toggle();
            miniDungeonPanel.BuyButton.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterface.NMiniDungeonPanel.BuyBuff();
        }

        /// <summary>
        /// Hides every icon first, so icons left over from a longer earlier list do not linger.
        /// Each booster then takes the next sprite by index, so the booster list must not be longer
        /// than the sprite list.
        /// </summary>
        static public void UpdatePanel()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NMainInterface.MiniDungeonPanel miniDungeonPanel =
                field.MainInterface.Control.MiniDungeonPanel;
            User user = Logic.Static.Entity.User;

            foreach (UIBase.NComponent.CUISprite sprite in miniDungeonPanel.BuffIconSpriteList)
            {
                sprite.gameObject.SetActive(false);
            }

            int buffBoosterIndex = 0;

            foreach (Logic.NTable.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight pair in
                                    user.Property.MiniDungeon.buffBoosterFlyList)
            {
                ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight flyweight = pair.pair as ClientLogic.Table.NFlyweight.NMiniDungeon.BuffBooster.BinaryFlyweight;

                miniDungeonPanel.BuffIconSpriteList[buffBoosterIndex].gameObject.SetActive(true);
                miniDungeonPanel.BuffIconSpriteList[
                        buffBoosterIndex].SetSprite(flyweight.BigIconName, false);

                ++buffBoosterIndex;
            }

            // The empty text shows only when there are no boosters. IsBuyAllBuff becomes true when
            // every sprite is used, for example 3 boosters with 3 sprites.
            bool empty = (buffBoosterIndex == 0) ? true : false;
            miniDungeonPanel.EmptyText.SetActive(empty);

            bool fill =
                (buffBoosterIndex == miniDungeonPanel.BuffIconSpriteList.Count) ? true : false;
            miniDungeonPanel.IsBuyAllBuff = fill;
        }
    }
}
