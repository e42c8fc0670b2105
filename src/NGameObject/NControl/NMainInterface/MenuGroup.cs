/*
 * Keeps three ordered lists of menu buttons and shows or hides them by scale. Each Group stores a
 * menu and its local position at Regist time, and Sort later packs the active menus into those
 * stored slots in order. Open and Close set every menu's scale to one or zero. For tweening groups
 * this runs through each active menu's TweenScale, staggered by intervalTime, and the methods
 * return the real time at which the animation should end. The disable group does not tween; the
 * horizontal and vertical groups do.
 */
namespace NGameObject.NControl.NMainInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class MenuGroup : MonoBehaviour
    {
        private Group disableGroup = new Group(false);
        private Group horizonGroup = new Group(true);
        private Group verticalGroup = new Group(true);

        /// <summary>
        /// Active menus are staggered in reverse: the first active menu gets the longest delay.
        /// Example with four menus, all active, and an interval of 0.1: the delays are 0.4, 0.3,
        /// 0.2 and 0.1. The end time is taken from the first active menu, whose delay is largest.
        /// With no active menu, the current time is returned. In tweening groups each menu needs a
        /// TweenScale, which Regist adds.
        /// </summary>
        public float Close(Group group, float intervalTime, float durationOnce, UITweener.Method method)
        {
            float realtimeSinceStartup = Time.realtimeSinceStartup;
            int num2 = 0;
            int count = group.MenuList.Count;
            int index = 0;
            while (index < count)
            {
                NMenuGroup.Menu menu = group.MenuList[index];
                if (!group.UseTweener)
                {
                    menu.transform.localScale = Vector3.zero;
                }
                else
                {
                    TweenScale component = menu.GetComponent<TweenScale>();
                    if (!menu.gameObject.activeSelf)
                    {
                        // An inactive menu is zeroed directly and does not advance num2, so it
                        // does not count toward the stagger.
                        menu.transform.localScale = Vector3.zero;
                    }
                    else
                    {
                        int num4 = group.MenuList.Count - num2;
                        component.delay = intervalTime * num4;
                        component.duration = durationOnce;
                        component.method = method;
                        if (num2 == 0)
                        {
                            realtimeSinceStartup = (Time.realtimeSinceStartup + component.delay) + component.duration;
                        }
                        num2++;
                        TweenScale.Begin(menu.gameObject, component.duration, Vector3.zero);
                    }
                }
                index++;
            }
            // IsEnable is cleared at once, before the tweens end; use the returned time to know
            // when the menus are fully hidden.
            group.IsEnable = false;
            return realtimeSinceStartup;
        }

        /// <summary>
        /// Instant variant: scales every menu to zero regardless of UseTweener or active state, and
        /// begins no tween.
        /// </summary>
        public void Close(Group group)
        {
            int count = group.MenuList.Count;
            int index = 0;
            while (index < count)
            {
                NMenuGroup.Menu menu = group.MenuList[index];
                menu.transform.localScale = Vector3.zero;
                index++;
            }
            group.IsEnable = false;
        }

        /// <summary>
        /// Active menus grow in list order, and the nth active menu, counting from 0, waits
        /// intervalTime times n. Example: three active menus with interval 0.1 and duration 0.2 get
        /// delays 0, 0.1 and 0.2. Each active menu overwrites the return value, so the last one
        /// sets it, giving now plus 0.4. This uses the TweenScale stored by Regist, whereas Close
        /// looks one up with GetComponent.
        /// </summary>
        public float Open(Group group, float intervalTime, float durationOnce, UITweener.Method method)
        {
            float realtimeSinceStartup = Time.realtimeSinceStartup;
            int num2 = 0;
            int count = group.MenuList.Count;
            int index = 0;
            while (index < count)
            {
                NMenuGroup.Menu menu = group.MenuList[index];
                if (!group.UseTweener)
                {
                    menu.transform.localScale = Vector3.one;
                }
                else
                {
                    TweenScale component = menu.TweenScale;
                    if (!menu.gameObject.activeSelf)
                    {
                        menu.transform.localScale = Vector3.one;
                    }
                    else
                    {
                        component.delay = intervalTime * num2;
                        component.duration = durationOnce;
                        component.method = method;
                        realtimeSinceStartup = (Time.realtimeSinceStartup + component.delay) + component.duration;
                        num2++;
                        TweenScale.Begin(menu.gameObject, component.duration, Vector3.one);
                    }
                }
                index++;
            }
            // IsEnable is set immediately, so ActiveUpdate will already set active menus to full
            // scale while the tweens are still running.
            group.IsEnable = true;
            return realtimeSinceStartup;
        }

        /// <summary>
        /// Instant variant: scales every menu to one with no tween, including inactive ones.
        /// </summary>
        public void Open(Group group)
        {
            int count = group.MenuList.Count;
            int index = 0;
            while (index < count)
            {
                NMenuGroup.Menu menu = group.MenuList[index];
                menu.transform.localScale = Vector3.one;
                index++;
            }
            group.IsEnable = true;
        }

        /// <summary>
        /// Re-packs every group. Call it after showing or hiding menus so the active ones close up
        /// the gaps.
        /// </summary>
        public void Sort()
        {
            this.horizonGroup.Sort();
            this.verticalGroup.Sort();
            this.disableGroup.Sort();
        }

        public float CloseAnimEndTime { get; set; }

        public Group DisableGroup
        {
            get
            {
                return this.disableGroup;
            }
        }

        public Group HorizonGroup
        {
            get
            {
                return this.horizonGroup;
            }
        }

        public Group VerticalGroup
        {
            get
            {
                return this.verticalGroup;
            }
        }

        /// <summary>
        /// A list of menus plus the positions they had when registered. menuList and positionList
        /// grow together, so index i in one matches index i in the other.
        /// </summary>
        public class Group
        {
            public bool IsEnable;
            private NMenuGroup.Menu lastMenu;
            private List<NMenuGroup.Menu> menuList = new List<NMenuGroup.Menu>();
            private List<Vector3> positionList = new List<Vector3>();
            private bool useTweener;

            public Group(bool useTweener)
            {
                this.useTweener = useTweener;
            }

            /// <summary>
            /// Does nothing while the group is closed. Otherwise it sets each active menu to full
            /// scale.
            /// </summary>
            public void ActiveUpdate()
            {
                if (this.IsEnable)
                {
                    foreach (NMenuGroup.Menu menu in this.menuList)
                    {
                        if (menu.gameObject.activeSelf)
                        {
                            menu.transform.localScale = Vector3.one;
                        }
                    }
                }
            }

            /// <summary>
            /// In a tweening group, each call adds a fresh TweenScale whose from and to are both
            /// zero. Registering the same menu again adds a second list entry and, in a tweening
            /// group, another component. lastMenu holds the latest registered menu until Sort
            /// replaces it.
            /// </summary>
            public void Regist(NMenuGroup.Menu menu)
            {
                if (this.useTweener)
                {
                    menu.TweenScale = menu.gameObject.AddComponent<TweenScale>();
                    menu.TweenScale.from = Vector3.zero;
                    menu.TweenScale.to = Vector3.zero;
                }
                this.menuList.Add(menu);
                this.positionList.Add(menu.transform.localPosition);
                this.lastMenu = menu;
            }

            /// <summary>
            /// Moves the k-th active menu to the k-th registered position, taking x and z from the
            /// slot but keeping the menu's own y, so inactive menus leave no gap. Example: A, B and
            /// C are registered at x 0, 100 and 200. With B inactive, C moves to x 100 and becomes
            /// LastMenu. If no menu is active, LastMenu keeps its previous value.
            /// </summary>
            public void Sort()
            {
                int num = 0;
                foreach (NMenuGroup.Menu menu in this.menuList)
                {
                    if (menu.gameObject.activeSelf)
                    {
                        Vector3 vector = this.positionList[num];
                        vector.y = menu.transform.localPosition.y;
                        menu.transform.localPosition = vector;
                        num++;
                        this.lastMenu = menu;
                    }
                }
            }

            public NMenuGroup.Menu LastMenu
            {
                get
                {
                    return this.lastMenu;
                }
            }

            public List<NMenuGroup.Menu> MenuList
            {
                get
                {
                    return this.menuList;
                }
            }

            public bool UseTweener
            {
                get
                {
                    return this.useTweener;
                }
            }
        }
    }
}
