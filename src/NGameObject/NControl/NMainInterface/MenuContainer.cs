/*
 * Drives the "new" markers on the main interface menu buttons. Initialize must run first: it
 * registers eight menus with the menu group's disable group and with a lookup keyed by MenuType,
 * and it hides the shared new-menu sprite. SetNewNotify then finds a menu by type and stores its
 * flag. When the flag changes, it calls refresh, which redraws every registered menu's NewIcon
 * from its IsNew flag. IsMenuVisibleTIme compares the real time elapsed since MenuOpenTime against
 * MenuVisibleTime seconds.
 */
namespace NGameObject.NControl.NMainInterface
{
    using NGameProcess.NField.NFunction.NCombinedDuty.NStrategy;
    using System;
    using System.Collections.Generic;
    using UIBase.NComponent;
    using UnityEngine;

    public class MenuContainer : MonoBehaviour
    {
        /// <summary>
        /// Menus that can carry a "new" marker, keyed by type. Only Initialize fills it, so
        /// SetNewNotify finds nothing before Initialize has run.
        /// </summary>
        private Dictionary<MenuType, NMenuGroup.Menu> newNotifyTree = new Dictionary<MenuType, NMenuGroup.Menu>();
        public string EtcShopCode = "Maininterface_Menu_EtcShop";
        public bool IsEnableMenuGroup;
        public MenuGroup MenuGroup;
        private float MenuOpenTime;
        /// <summary>
        /// In seconds, because IsMenuVisibleTIme compares it with a difference of
        /// Time.realtimeSinceStartup values.
        /// </summary>
        public int MenuVisibleTime = 3;
        public CUIButton MenuButton;
        public CUISprite MenuButtonSprite;
        public CUITexture Background;
        public GameObject NewMenuObject;
        public GameObject NewMenuSpriteObject;
        public NMenuGroup.Menu CombinedDutyMenu;
        public NMenuGroup.Menu CombinedEventDutyMenu;
        public NMenuGroup.Menu QuestMenu;
        public NMenuGroup.Menu SkillMenu;
        public NMenuGroup.Menu InvenMenu;
        public NMenuGroup.Menu GuildMenu;
        public NMenuGroup.Menu ShopMenu;
        public NMenuGroup.Menu ExpeditionMenu;
        public NMenuGroup.Menu MiniDungeonMenu;
        public NMenuGroup.Menu EliteDungeonMenu;
        public NMenuGroup.Menu GachaShopMenu;
        public NMenuGroup.Menu HairShopMenu;
        public NMenuGroup.Menu CosmeticShopMenu;
        public NMenuGroup.Menu GoldleafShopMenu;
        public NMenuGroup.Menu QuickShopMenu;
        public NMenuGroup.Menu BuffInfoPopupMenu;
        public NMenuGroup.Menu LevelRewardPopupMenu;
        public NMenuGroup.Menu QuickContentsMenu;
        public NMenuGroup.Menu MonthlyChargePopupMenu;
        public NMenuGroup.Menu MonthlyBattlePopupMenu;
        public NMenuGroup.Menu PackageMenu;
        public GameObject InvenFullMark;
        public GameObject BuffCountBoxObject;
        public CUIText TextBuffCount;
        /// <summary>
        /// Gate for SetNewNotify. While it is false, flag changes are dropped rather than queued,
        /// so setting it back to true does not replay them.
        /// </summary>
        public bool StartNewNotify = true;
        public NMenuGroup.Menu EtcShopMenu;
        public NMenuGroup.Menu FriendMenu;
        public NMenuGroup.Menu MailMenu;
        public GameObject MailCountBoxObject;
        public CUIText TextMailCount;
        public CUIButton OptionButton;
        public NMenuGroup.Menu OptionMenu;
        public NMenuGroup.Menu ChatMenu;
        public NChat.Type chatType;
        public NMenuGroup.Menu ServerMoveMenu;
        public NMenuGroup.Menu FirstBuyPopupMenu;
        public NMenuGroup.Menu MonthlyPopupMenu;
        public NMenuGroup.Menu GrowupPopupMenu;
        public NMenuGroup.Menu NormalPopupMenu;
        public NMenuGroup.Menu RoyalPackagePopupMenu;
        public GameObject EnableContainer;
        public NMenuGroup.Menu RankingMenu;
        public GameObject[] DynamicPosition;
        public bool CombinedEventDutyCheck;
        private List<IStrategy> eventStrategyList = new List<IStrategy>();

        /// <summary>
        /// Returns the live list rather than a copy, so callers that add or remove strategies
        /// change this container's own list.
        /// </summary>
        public List<IStrategy> EventStrategyList
        {
            get
            {
                return this.eventStrategyList;
            }
        }

        public bool IsMenuVisibleTIme
        {
            get
            {
                // Example: MenuOpenTime 10.0 and current time 12.5 give num 2.5, which is not over
                // 3, so the result is true. At 13.5, num is 3.5 and the result is false. An
                // elapsed time of exactly 3 still counts as visible.
                float num = Time.realtimeSinceStartup - this.MenuOpenTime;
                if (num > this.MenuVisibleTime)
                {
                    return false;
                }
                return true;
            }
        }

        public void MailCountRefresh()
        {
        }

        public void NewChatActive(bool isNew, NChat.Type type = NChat.Type.All)
        {
            this.chatType = type;
        }

        /// <summary>
        /// A type that Initialize did not add, such as DutyDaily, gives a null menu and the call is
        /// ignored. Passing the flag the menu already has also does nothing, so repeated identical
        /// calls cause no redraw.
        /// </summary>
        public void SetNewNotify(MenuType menuType, bool newFlag)
        {
            if (this.StartNewNotify)
            {
                NMenuGroup.Menu menu;
                this.newNotifyTree.TryGetValue(menuType, out menu);
                if (null != menu)
                {
                    if (menu.IsNew != newFlag)
                    {
                        menu.IsNew = newFlag;
                        // The shared sprite is hidden on every change, whether the flag was set or
                        // cleared, and refresh does not turn it back on.
                        this.NewMenuSpriteObject.SetActive(false);
                        this.refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when at least one registered menu is new. Each icon is switched off first
        /// and switched on again only if its menu is new, so icons end up matching the flags
        /// whatever state they were in. Every registered menu needs a NewIcon.
        /// </summary>
        private bool refresh()
        {
            bool flag = false;
            foreach (KeyValuePair<MenuType, NMenuGroup.Menu> pair in this.newNotifyTree)
            {
                NMenuGroup.Menu menu = pair.Value;
                menu.NewIcon.SetActive(false);
                if (menu.IsNew)
                {
                    flag = true;
                    menu.NewIcon.SetActive(true);
                }
            }
            return flag;
        }

        /// <summary>
        /// Call it only once. A second call registers the menus in DisableGroup again and then
        /// fails at the first newNotifyTree.Add, which throws ArgumentException on a repeated key.
        /// DisableGroup was built without tweening, so Regist adds no TweenScale to these menus.
        /// </summary>
        public void Initialize()
        {
            this.MenuGroup.DisableGroup.Regist(this.InvenMenu);
            this.MenuGroup.DisableGroup.Regist(this.MailMenu);
            this.MenuGroup.DisableGroup.Regist(this.PackageMenu);
            this.MenuGroup.DisableGroup.Regist(this.ShopMenu);
            this.MenuGroup.DisableGroup.Regist(this.QuickShopMenu);
            this.MenuGroup.DisableGroup.Regist(this.QuickContentsMenu);
            this.MenuGroup.DisableGroup.Regist(this.CombinedDutyMenu);
            this.MenuGroup.DisableGroup.Regist(this.CombinedEventDutyMenu);
            this.newNotifyTree.Add(MenuType.Inven, this.InvenMenu);
            this.newNotifyTree.Add(MenuType.Shop, this.ShopMenu);
            this.newNotifyTree.Add(MenuType.Mail, this.MailMenu);
            this.newNotifyTree.Add(MenuType.Package, this.PackageMenu);
            this.newNotifyTree.Add(MenuType.QuickShop, this.QuickShopMenu);
            this.newNotifyTree.Add(MenuType.QuickContents, this.QuickContentsMenu);
            this.newNotifyTree.Add(MenuType.CombinedDuty, this.CombinedDutyMenu);
            this.newNotifyTree.Add(MenuType.CombinedEventDuty, this.CombinedEventDutyMenu);
            this.NewMenuSpriteObject.SetActive(false);
        }

        public void Update()
        {
        }

        /// <summary>
        /// Keys for newNotifyTree. The values count up from 0 in declared order.
        /// </summary>
        public enum MenuType
        {
            CombinedDuty,
            CombinedEventDuty,
            Inven,
            Shop,
            Mail,
            QuickShop,
            QuickContents,
            Package,
            // The older duty window's tabs; not registered, so SetNewNotify ignores them.
            DutyDaily,
            DutySerial,
        }
    }
}
