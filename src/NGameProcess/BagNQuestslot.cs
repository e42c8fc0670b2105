/*
 * Runs one stretch of a tutorial on the Fairyforest_02FrozenElluel_0 map through four State
 * subclasses. Each one resolves a quest task step, that world and eight dummy flyweights in Build,
 * and returns false at the first failed lookup. IsActive and IsComplete then read those fields, so
 * Build has to have succeeded before either is relied on. IsActive gates on the world and on quest
 * progress. IsComplete returns true at once whenever Common.CheckRaceType(Common.Mercedes) fails,
 * so any other race moves past every state here. OnUpdate reapplies display overrides and shows or
 * hides dummy agents on every frame; N05 also walks the bag and quick-slot UI through a chain of
 * one-way trigger flags, N06 registers two potions and holds completion during a timed effect, and
 * N07 and N08 start a self talk on entry.
 */
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using Logic.NPerform.NGame.NQuest;
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NQuest;
using Logic.NTable.NFlyweight.NStatic;
using Logic.NTable.NFlyweight.NWorld;
using NGameObject.NControl;
using NGameObject.NObject;
using System;
using System.Collections;
using System.Linq;
using UIBase;
using UIBase.NComponent;
using UIBase.NObject;

namespace NGameProcess
{
    namespace NField
    {
        namespace NFunction
        {
            namespace NTutorial
            {
                namespace NPrologueMercedes
                {
                    namespace NMap03
                    {
                        using World = Logic.NTable.NFlyweight.NWorld.World;
                        using Item = Logic.NTable.NFlyweight.NItem.Item;
                        using Static = NGameObject.NObject.Static;
                        /// <summary>
                        /// While step 1 of TutorialMercedes06 is in process in the target world,
                        /// leads the player through one UI action at a time: press the menu button,
                        /// press the bag entry, press the first listed item, press the register
                        /// button, pick a slot, close the register popup, close the item popup and
                        /// close the bag. Progress lives in the six trigger fields. OnUpdate sets
                        /// them in a fixed order and nothing in the class resets them, so each
                        /// stage runs at most once per instance.
                        /// </summary>
                        class N05_OpenBag : State
                        {
                            /// <summary>
                            /// Set by Build with the second argument 1. IsActive requires it to be
                            /// in process, and IsComplete reads its pass state and its NextTask.
                            /// </summary>
                            Task.BinaryFlyweight task;
                            /// <summary>
                            /// Resolved by Build; IsActive returns false whenever Common.CheckWorld
                            /// rejects it.
                            /// </summary>
                            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

                            /// <summary>
                            /// On every OnUpdate frame that reaches the agent calls, the four _01
                            /// dummies are passed to ShowAgent with 0.3f.
                            /// </summary>
                            Dummy.BinaryFlyweight dummyElluelEntrance_01;
                            Dummy.BinaryFlyweight dummyDanika_01;
                            Dummy.BinaryFlyweight dummyPhilius_01;
                            Dummy.BinaryFlyweight dummyAstilda_01;

                            /// <summary>
                            /// On the same frames the four _02 dummies are passed to HideAgent with
                            /// 0.0f.
                            /// </summary>
                            Dummy.BinaryFlyweight dummyElluelEntrance_02;
                            Dummy.BinaryFlyweight dummyDanika_02;
                            Dummy.BinaryFlyweight dummyPhilius_02;
                            Dummy.BinaryFlyweight dummyAstilda_02;

                            /// <summary>
                            /// Stays false while the bag or its control is null, so until then
                            /// OnUpdate only guides toward the menu and bag buttons. It is set in
                            /// the frame the bag control first exists.
                            /// </summary>
                            bool triggerBag;
                            /// <summary>
                            /// Set once the item popup and its control exist. It is also set early
                            /// when the first listed slot's item index is not a key of the stored
                            /// package, which sends the next frame straight to the register stage.
                            /// </summary>
                            bool triggerInfo;
                            /// <summary>
                            /// Set in the frame focus moves to the register popup's slot button at
                            /// index 2. That branch does not return, so the triggerRegistClose
                            /// check also runs in the same frame.
                            /// </summary>
                            bool triggerRegist;
                            /// <summary>
                            /// Set once slot 2's sprite name differs from "blank64", after focus
                            /// moves to the register popup's close button.
                            /// </summary>
                            bool triggerRegistClose;
                            /// <summary>
                            /// Set once the register popup is gone and then either the item popup's
                            /// close button has received focus or no item popup exists at all.
                            /// </summary>
                            bool triggerInfoClose;
                            /// <summary>
                            /// Set once the item popup is null. The bag close button then gets
                            /// focus, and OnUpdate has no further stage after it.
                            /// </summary>
                            bool triggerClose;

                            /// <summary>
                            /// Looks up each table entry by code and returns false at the first
                            /// null result. Fields resolved before the failure keep their values,
                            /// so a false return can leave the state partly filled.
                            /// </summary>
                            public override bool Build()
                            {
                                // The second argument is 1 here; N06 and N07 pass 2 and 3 with the
                                // same code.
                                task = Common.FindTask("TutorialMercedes06", 1);
                                if (null == task)
                                {
                                    return false;
                                }
                                // The same world code is used by all four states, so all of them
                                // gate on the same map.
                                world = Common.FindWorld("Fairyforest_02FrozenElluel_0");
                                if (null == world)
                                {
                                    return false;
                                }
                                // The four _01 dummies are looked up first and checked together,
                                // then the four _02 dummies; a single null in either group fails
                                // the build.
                                dummyElluelEntrance_01 = Common.FindDummy("ElluelEntrance_01");
                                dummyDanika_01 = Common.FindDummy("Danika_01");
                                dummyPhilius_01 = Common.FindDummy("Philius_01");
                                dummyAstilda_01 = Common.FindDummy("Astilda_01");
                                if (null == dummyElluelEntrance_01 ||
                                    null == dummyDanika_01 ||
                                    null == dummyPhilius_01 ||
                                    null == dummyAstilda_01 ||
                                    null == dummyDanika_01)
                                {
                                    return false;
                                }
                                dummyElluelEntrance_02 = Common.FindDummy("ElluelEntrance_02");
                                dummyDanika_02 = Common.FindDummy("Danika_02");
                                dummyPhilius_02 = Common.FindDummy("Philius_02");
                                dummyAstilda_02 = Common.FindDummy("Astilda_02");
                                if (null == dummyElluelEntrance_02 ||
                                    null == dummyDanika_02 ||
                                    null == dummyPhilius_02 ||
                                    null == dummyAstilda_02 ||
                                    null == dummyDanika_02)
                                {
                                    return false;
                                }
                                return true;
                            }

                            /// <summary>
                            /// Checks the world first and quest progress second, and returns true
                            /// only when both pass. Common.CheckQuestProcess is used here, while
                            /// N06 and N07 test for completion and N08 for start.
                            /// </summary>
                            public override bool IsActive()
                            {
                                if (false == Common.CheckWorld(world))
                                {
                                    return false;
                                }
                                if (false == Common.CheckQuestProcess(task))
                                {
                                    return false;
                                }
                                return true;
                            }

                            /// <summary>
                            /// Decides in order: any race other than Mercedes completes, and a
                            /// passed task completes. If the next task is complete, the state still
                            /// waits while scene.Bag is non-null, so it ends only after the bag is
                            /// closed. For example, with the next task complete and the bag open
                            /// this returns false; on the first check after the bag closes it
                            /// returns true. In every other case it returns false.
                            /// </summary>
                            public override bool IsComplete()
                            {
                                if (false == Common.CheckRaceType(Common.Mercedes))
                                {
                                    return true;
                                }
                                if (true == Common.CheckQuestPass(task))
                                {
                                    return true;
                                }
                                if (true == Common.CheckQuestComplete(task.NextTask))
                                {
                                    Field scene = Static.Instance.Field;
                                    if (null != scene.Bag)
                                    {
                                        return false;
                                    }
                                    return true;
                                }
                                return false;
                            }

                            /// <summary>
                            /// HideMainUI runs before the Show calls, so only the status area and
                            /// the bag menu come back. Focus is placed on the menu button with the
                            /// PressMenu hint, which matches the first prompt OnUpdate repeats
                            /// while the menu stays closed. Input is locked here, but OnUpdate
                            /// calls UnlockInput on every frame.
                            /// </summary>
                            public override void OnEntry()
                            {
                                Common.HideMainUI();
                                Common.LockInput();
                                Common.ShowMainUIStatus();
                                Common.ShowMainUIMenuBag();
                                Field scene = Static.Instance.Field;
                                Common.CaptureFocus2(scene.MainInterface.Control.MenuContainer.MenuButton, false, false);
                                Common.NotifySimpleText("UITutorialUI_PressMenu");
                            }

                            /// <summary>
                            /// Releases all focus with false and clears the notification, so no
                            /// highlight or hint from the bag steps is left for the next state.
                            /// </summary>
                            public override void OnExit()
                            {
                                Common.ReleaseAllFocus2(false);
                                Common.ClearNotify();
                            }

                            /// <summary>
                            /// Each frame first reapplies the display overrides: level faked with
                            /// 250, HP, MP and EXP values hidden, combat objects, quest icon, warps
                            /// and the vertical menu hidden, and input unlocked. It then advances
                            /// the trigger chain. The first three stages form one if/else-if chain,
                            /// and the bag and item-popup stages always return, so at most one of
                            /// them acts per frame. From the register stage on, a stage that
                            /// finishes without returning lets the next check run in the same
                            /// frame.
                            /// </summary>
                            public override void OnUpdate()
                            {
                                Common.FakeLevel(250);
                                Common.FakeSuitControlLevel(250);
                                Common.ShowHpValue(false);
                                Common.ShowMpValue(false);
                                Common.ShowExpValue(false);
                                Common.ShowCombatObject(false);
                                Common.UnlockInput();
                                Common.HideSelfQuestIcon();
                                Common.HideAllWarp();
                                Common.HideMainUIMenuVertical();
                                // Static is the alias for NGameObject.NObject.Static. When there
                                // is no field scene, the method returns after the display
                                // overrides and before the dummy agents are touched.
                                Field scene = Static.Instance.Field;
                                if (null == scene)
                                {
                                    return;
                                }
                                Common.ShowAgent(dummyElluelEntrance_01, 0.3f);
                                Common.ShowAgent(dummyDanika_01, 0.3f);
                                Common.ShowAgent(dummyPhilius_01, 0.3f);
                                Common.ShowAgent(dummyAstilda_01, 0.3f);
                                
                                Common.HideAgent(dummyElluelEntrance_02, 0.0f);
                                Common.HideAgent(dummyDanika_02, 0.0f);
                                Common.HideAgent(dummyPhilius_02, 0.0f);
                                Common.HideAgent(dummyAstilda_02, 0.0f);
                                // Bag stage. While the bag or its control is null, it looks at the
                                // Bag entry's button in the menu tree. If that button is not
                                // active in the hierarchy and the menu itself is also inactive,
                                // focus goes back to the menu button with the PressMenu hint. If
                                // the menu is active but the button is not yet, it waits. Once the
                                // button is active, the menu panel is raised, the button takes
                                // focus from the menu button, and the PressInventory hint is
                                // shown. These calls repeat on every frame until the bag opens.
                                if (false == triggerBag)
                                {
                                    if (null == scene.Bag || null == scene.Bag.Control)
                                    {
                                        CUIButton controlButton = scene.Menu.Control.Tree[NGameObject.NControl.Menu.EType.Bag].Button;
                                        // Example: with the menu closed, both objects are inactive
                                        // and the menu button is refocused. With the menu open but
                                        // its Bag button not yet active, the frame returns with no
                                        // change.
                                        if (false == controlButton.gameObject.activeInHierarchy)
                                        {
                                            if (false == scene.Menu.Control.gameObject.activeInHierarchy)
                                            {
                                                Common.ReleaseFocus2(controlButton);
                                                Common.CaptureFocus2(scene.MainInterface.Control.MenuContainer.MenuButton, false, false);
                                                Common.NotifySimpleText("UITutorialUI_PressMenu");
                                            }
                                            return;
                                        }
                                        Common.RaiseTutorialPanel(scene.Menu.Control.gameObject);
                                        Common.CaptureFocus2(controlButton, false, false);
                                        Common.ReleaseFocus2(scene.MainInterface.Control.MenuContainer.MenuButton);
                                        Common.NotifySimpleText("UITutorialUI_PressInventory");
                                        return;
                                    }
                                    // Set before the list work below, so this opening setup runs
                                    // only in the first frame the bag control exists. Later frames
                                    // fall to the triggerInfo branch.
                                    triggerBag = true;
                                    {
                                        /// 가방 연출을 위해 물약보기를 대신 차지
                                        NTransactionSet.Bag.SelectTab(NGameObject.NControl.NTransactionSet.Bag.ETab.Consume);
                                    }
                                    // Brings the item list's object forward with
                                    // RaiseTutorialPanel, then releases all earlier focus with
                                    // true before a slot is focused.
                                    Common.RaiseTutorialPanel(scene.Bag.Control.bag.ItemList.gameObject);
                                    Common.ReleaseAllFocus2(true);
                                    // Takes entry 0 of the list, which is showing the Consume tab
                                    // selected just above. When the list is empty,
                                    // SetBackground(false) is called, no slot hint is shown, and
                                    // the later stages wait on the item popup.
                                    ListItem item = scene.Bag.Control.bag.ItemList.GetItem(0);
                                    if (null != item)
                                    {
                                        // Chain of lookups: the selected tab code finds the
                                        // Package flyweight, its Place flyweight finds the user's
                                        // bag place, and that place is searched for the package by
                                        // the same code. The slot's item index, cast to uint, is
                                        // then looked up in the package's DicItem.
                                        string packageCode = scene.Bag.SelectedBagTabCode;
                                        var pack = Package.Static.Instance.Container.Search(packageCode) as Package.Flyweight;
                                        var bagSlot = item as NGameObject.NControl.NTransactionSet.BagSlot;
                                        var place = Static.Instance.Global.Bag.Search(pack.Place.Flyweight);
                                        var package = place.Search(packageCode);
                                        // When the key is missing, triggerInfo is set and the
                                        // frame returns before QA_Tutorial. The next frame then
                                        // skips the item-popup prompt and waits for the register
                                        // popup.
                                        if (false == package.DicItem.ContainsKey((uint)bagSlot.Item.Index))
                                        {
                                            triggerInfo = true;
                                            return;
                                        }
                                        // Focuses the first slot's button with arguments true,
                                        // false, unlike the false, false used for the menu and bag
                                        // buttons, and shows the PressApple hint.
                                        Common.CaptureFocus2(item.SlotButton, true, false);
                                        Common.NotifySimpleText("UITutorialUI_PressApple");
                                    }
                                    else
                                    {
                                        Common.SetBackground(false);
                                    }
                                    // Reached by both the found-item path and the empty-list path,
                                    // but not by the missing-key path.
                                    Common.QA_Tutorial(task, 0);
                                    return;
                                }
                                else if (false == triggerInfo)
                                {
                                    // Item popup stage: waits until the popup and its control both
                                    // exist.
                                    if (null == scene.ItemPopup || null == scene.ItemPopup.Control)
                                    {
                                        return;
                                    }
                                    triggerInfo = true;
                                    // Compares the UIPanel depth of the tutorial UI with that of
                                    // the item popup. When the tutorial UI is lower, it is
                                    // re-stacked through the DepthManager with Drop followed by
                                    // Raise, and the input blocker's background is disabled.
                                    var tbPanel = scene.TutorialUI.Control.gameObject.GetComponent<UIPanel>();
                                    var ipPanel = scene.ItemPopup.Control.gameObject.GetComponent<UIPanel>();
                                    if (tbPanel.depth < ipPanel.depth)
                                    {
                                        UIMain.Instance.DepthManager.Drop(scene.TutorialUI.Control.gameObject);
                                        UIMain.Instance.DepthManager.Raise(scene.TutorialUI.Control.gameObject, false);
                                        InputBlocker.Instance.DisableBackground();
                                    }
                                    Common.ReleaseAllFocus2(false);
                                    // Moves focus from the slot to the popup's register button and
                                    // shows the PressShortcutRegist hint.
                                    Common.CaptureFocus2(scene.ItemPopup.Control.Popup_Base.ButtonSet.BtnRegist, true, false);
                                    Common.NotifySimpleText("UITutorialUI_PressShortcutRegist");
                                    return;
                                }
                                else if (false == triggerRegist)
                                {
                                    // Register popup stage: waits for the popup and its control,
                                    // then applies the same depth comparison and re-stack against
                                    // the register popup's panel.
                                    if (null == scene.ItemQuickSlotRegistPopup || null == scene.ItemQuickSlotRegistPopup.Control)
                                    {
                                        return;
                                    }
                                    var tbPanel = scene.TutorialUI.Control.gameObject.GetComponent<UIPanel>();
                                    var rpPanel = scene.ItemQuickSlotRegistPopup.Control.gameObject.GetComponent<UIPanel>();
                                    if (tbPanel.depth < rpPanel.depth)
                                    {
                                        UIMain.Instance.DepthManager.Drop(scene.TutorialUI.Control.gameObject);
                                        UIMain.Instance.DepthManager.Raise(scene.TutorialUI.Control.gameObject, false);
                                        InputBlocker.Instance.DisableBackground();
                                    }
                                    Common.ReleaseAllFocus2(false);
                                    // Index 2 of SlotList is the slot both prompted here and
                                    // tested in the triggerRegistClose stage, so the two indexes
                                    // have to change together.
                                    Common.CaptureFocus2(scene.ItemQuickSlotRegistPopup.Control.SlotList[2].BtnRegist, true, false);
                                    Common.NotifySimpleText("UITutorialUI_PressFirstSlot");
                                    triggerRegist = true;
                                }
                                // Runs on every frame after triggerRegist is set. It returns while
                                // the register popup or its control is missing, or while slot 2's
                                // sprite name still equals "blank64".
                                if (false == triggerRegistClose)
                                {
                                    if (null == scene.ItemQuickSlotRegistPopup || null == scene.ItemQuickSlotRegistPopup.Control)
                                    {
                                        return;
                                    }
                                    var slot = scene.ItemQuickSlotRegistPopup.Control.SlotList[2];
                                    if (slot.SpriteItem.Sprite.spriteName == "blank64")
                                    {
                                        return;
                                    }
                                    // Once the slot's sprite has changed, focus moves to the
                                    // register popup's close button with the
                                    // PressShortcutRegistClose hint.
                                    Common.ReleaseAllFocus2(false);
                                    Common.CaptureFocus2(scene.ItemQuickSlotRegistPopup.Control.BtnClose, true, false);
                                    Common.NotifySimpleText("UITutorialUI_PressShortcutRegistClose");
                                    triggerRegistClose = true;
                                }
                                // Returns while the register popup and its control both exist. If
                                // an item popup with a control exists, focus moves to its close
                                // button, the hint is cleared, and the flag is set; if the popup
                                // exists without a control, the flag stays false. Either way the
                                // frame returns. With no item popup at all, the flag is set and
                                // the triggerClose check runs in the same frame.
                                if (false == triggerInfoClose)
                                {
                                    if (null != scene.ItemQuickSlotRegistPopup && null != scene.ItemQuickSlotRegistPopup.Control)
                                    {
                                        return;
                                    }
                                    if (null != scene.ItemPopup)
                                    {
                                        if (null != scene.ItemPopup.Control)
                                        {
                                            Common.ReleaseAllFocus2(false);
                                            Common.CaptureFocus2(scene.ItemPopup.Control.Popup_Base.ButtonSet.BtnClose, true, false);
                                            Common.ClearNotify();
                                            triggerInfoClose = true;
                                        }
                                        return;
                                    }
                                    triggerInfoClose = true;
                                }
                                // Waits until the item popup is null, then disables the input
                                // blocker's background and focuses the bag close button with the
                                // CloseInventory hint. After this the method only reapplies
                                // overrides, and IsComplete ends the state once the next task is
                                // complete and scene.Bag is null.
                                if (false == triggerClose)
                                {
                                    if (null != scene.ItemPopup)
                                    {
                                        return;
                                    }
                                    triggerClose = true;
                                    InputBlocker.Instance.DisableBackground();
                                    Common.ReleaseAllFocus2(false);
                                    Common.CaptureFocus2(scene.Bag.Control.bag.CloseButton, true, false);
                                    Common.NotifySimpleText("UITutorialUI_CloseInventory");
                                }
                            }

                            /// <summary>
                            /// Does nothing in this state; progress here comes only from OnUpdate
                            /// polling the scene.
                            /// </summary>
                            public override void OnWait()
                            {
                            }

                            /// <summary>
                            /// The dialog-page, skip and NPC-contact hooks below are empty, so none
                            /// of those events changes this state's flags.
                            /// </summary>
                            public override void OnSelectNext(Page page)
                            {
                            }
                            public override void OnSelectRefuse(Page page)
                            {
                            }
                            public override void OnSelectAccept(Page page)
                            {
                            }
                            public override void OnSelectComplete(Page page)
                            {
                            }
                            public override void OnSkipTutorial(TutorialSkip.Flyweight flyweight)
                            {
                            }
                            public override void OnContactNPC()
                            {
                            }
                        }
                        /// <summary>
                        /// Active in the target world once step 2 of TutorialMercedes06 is
                        /// complete. On entry it registers two potion items into quick slots 0 and
                        /// 1 where they are empty, plays a potion effect on the tutorial UI, and
                        /// calls Common.CQ_Self with the task. Completion is held back until the
                        /// effect coroutine finishes.
                        /// </summary>
                        class N06_EquipPotion : State
                        {
                            /// <summary>
                            /// Set by Build with the second argument 2. IsActive requires it to be
                            /// complete, and IsComplete reads its pass state and its NextTask.
                            /// </summary>
                            Task.BinaryFlyweight task;
                            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

                            /// <summary>
                            /// Item looked up by the code "Tutorial_Potion"; OnEntry sends its
                            /// Index for quick slot 0.
                            /// </summary>
                            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight hpPotion;
                            /// <summary>
                            /// Item looked up by the code "Tutorial_ManaPotion"; OnEntry sends its
                            /// Index for quick slot 1.
                            /// </summary>
                            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight mpPotion;

                            Dummy.BinaryFlyweight dummyElluelEntrance_01;
                            Dummy.BinaryFlyweight dummyDanika_01;
                            Dummy.BinaryFlyweight dummyPhilius_01;
                            Dummy.BinaryFlyweight dummyAstilda_01;

                            Dummy.BinaryFlyweight dummyElluelEntrance_02;
                            Dummy.BinaryFlyweight dummyDanika_02;
                            Dummy.BinaryFlyweight dummyPhilius_02;
                            Dummy.BinaryFlyweight dummyAstilda_02;

                            bool triggerOpen;
                            bool triggerClose;
                            /// <summary>
                            /// True from OnEntry until PotionEffect finishes. While it is true,
                            /// IsComplete returns false, except for other races, whose check comes
                            /// first.
                            /// </summary>
                            bool effectPending;

                            /// <summary>
                            /// Same table lookups as N05 plus the two items, which are found
                            /// through the item BinaryContainer's SearchCode. Any null result
                            /// returns false.
                            /// </summary>
                            public override bool Build()
                            {
                                task = Common.FindTask("TutorialMercedes06", 2);
                                if (null == task)
                                {
                                    return false;
                                }
                                world = Common.FindWorld("Fairyforest_02FrozenElluel_0");
                                if (null == world)
                                {
                                    return false;
                                }
                                // Both items have to be found before any dummy is looked up, so a
                                // missing item code fails the build before the dummy checks run.
                                hpPotion = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode("Tutorial_Potion");
                                if (null == hpPotion)
                                {
                                    return false;
                                }
                                mpPotion = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode("Tutorial_ManaPotion");
                                if (null == mpPotion)
                                {
                                    return false;
                                }
                                dummyElluelEntrance_01 = Common.FindDummy("ElluelEntrance_01");
                                dummyDanika_01 = Common.FindDummy("Danika_01");
                                dummyPhilius_01 = Common.FindDummy("Philius_01");
                                dummyAstilda_01 = Common.FindDummy("Astilda_01");
                                if (null == dummyElluelEntrance_01 ||
                                    null == dummyDanika_01 ||
                                    null == dummyPhilius_01 ||
                                    null == dummyAstilda_01 ||
                                    null == dummyDanika_01)
                                {
                                    return false;
                                }
                                dummyElluelEntrance_02 = Common.FindDummy("ElluelEntrance_02");
                                dummyDanika_02 = Common.FindDummy("Danika_02");
                                dummyPhilius_02 = Common.FindDummy("Philius_02");
                                dummyAstilda_02 = Common.FindDummy("Astilda_02");
                                if (null == dummyElluelEntrance_02 ||
                                    null == dummyDanika_02 ||
                                    null == dummyPhilius_02 ||
                                    null == dummyAstilda_02 ||
                                    null == dummyDanika_02)
                                {
                                    return false;
                                }
                                return true;
                            }

                            /// <summary>
                            /// Checks the world, then requires Common.CheckQuestComplete on this
                            /// state's own task, rather than N05's in-process test.
                            /// </summary>
                            public override bool IsActive()
                            {
                                if (false == Common.CheckWorld(world))
                                {
                                    return false;
                                }
                                if (false == Common.CheckQuestComplete(task))
                                {
                                    return false;
                                }
                                return true;
                            }

                            /// <summary>
                            /// Order matters: the race check runs before effectPending, and
                            /// effectPending before the quest checks. For example, a Mercedes
                            /// character whose task is already passed still gets false until the
                            /// coroutine clears the flag, and then true.
                            /// </summary>
                            public override bool IsComplete()
                            {
                                if (false == Common.CheckRaceType(Common.Mercedes))
                                {
                                    return true;
                                }
                                if (true == effectPending)
                                {
                                    return false;
                                }
                                if (true == Common.CheckQuestPass(task))
                                {
                                    return true;
                                }
                                if (true == Common.CheckQuestComplete(task.NextTask))
                                {
                                    return true;
                                }
                                return false;
                            }

                            /// <summary>
                            /// Locks input, then hides the main UI before re-showing status, jump,
                            /// bag menu and potion areas, so only those parts come back.
                            /// </summary>
                            public override void OnEntry()
                            {
                                Common.LockInput();
                                Common.HideMainUI();
                                Common.ShowMainUIStatus();
                                Common.ShowMainUIJump();
                                Common.ShowMainUIMenuBag();
                                Common.ShowMainUIPotion();
                                // A quick-slot request is sent only when ItemTree has no key for
                                // that slot and a channel exists. For example, with slot 0 already
                                // filled and slot 1 empty, only the mana potion request for slot 1
                                // is sent.
                                if (false == Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(0) && null != Logic.Static.Entity.Channel)
                                {
                                    Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send(0, hpPotion.Index);
                                }
                                if (false == Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(1) && null != Logic.Static.Entity.Channel)
                                {
                                    Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send(1, mpPotion.Index);
                                }
                                // The flag is raised before the coroutine starts, so the
                                // coroutine's reset at its end is the final write and IsComplete
                                // cannot pass before the effect runs.
                                effectPending = true;
                                Common.StartCoroutine(PotionEffect());
                                // Sent after the quick-slot requests and the effect start, with
                                // this state's task.
                                Common.CQ_Self(task);
                            }

                            /// <summary>
                            /// Unlocks the input locked in OnEntry, since OnUpdate here never calls
                            /// UnlockInput, then releases all focus and clears notifications.
                            /// </summary>
                            public override void OnExit()
                            {
                                Common.UnlockInput();
                                Common.ReleaseAllFocus2(false);
                                Common.ClearNotify();
                            }

                            /// <summary>
                            /// Only reapplies the display overrides and the dummy toggles. It has
                            /// no scene null check, no per-frame UI steps and no
                            /// FakeSuitControlLevel call, unlike N05.
                            /// </summary>
                            public override void OnUpdate()
                            {
                                Common.FakeLevel(250);
                                Common.ShowHpValue(false);
                                Common.ShowMpValue(false);
                                Common.ShowExpValue(false);
                                Common.ShowCombatObject(false);
                                Common.HideSelfQuestIcon();
                                Common.HideMainUIMenuVertical();
                                Common.HideAllWarp();
                                Common.ShowAgent(dummyElluelEntrance_01, 0.3f);
                                Common.ShowAgent(dummyDanika_01, 0.3f);
                                Common.ShowAgent(dummyPhilius_01, 0.3f);
                                Common.ShowAgent(dummyAstilda_01, 0.3f);

                                Common.HideAgent(dummyElluelEntrance_02, 0.0f);
                                Common.HideAgent(dummyDanika_02, 0.0f);
                                Common.HideAgent(dummyPhilius_02, 0.0f);
                                Common.HideAgent(dummyAstilda_02, 0.0f);
                            }

                            public override void OnWait()
                            {
                            }

                            public override void OnSelectNext(Page page)
                            {
                            }
                            public override void OnSelectRefuse(Page page)
                            {
                            }
                            public override void OnSelectAccept(Page page)
                            {
                            }
                            public override void OnSelectComplete(Page page)
                            {
                            }
                            public override void OnSkipTutorial(TutorialSkip.Flyweight flyweight)
                            {
                            }
                            public override void OnContactNPC()
                            {
                            }

                            /// <summary>
                            /// Activates the HP and MP potion effect objects on the tutorial UI and
                            /// waits 2.1 seconds through UnityEngine.WaitForSeconds, which counts
                            /// scaled game time. It then deactivates both objects and clears
                            /// effectPending, which is what lets IsComplete return true.
                            /// </summary>
                            IEnumerator PotionEffect()
                            {
                                Field scene = Static.Instance.Field;
                                scene.TutorialUI.Control.HPPotionEffect.SetActive(true);
                                scene.TutorialUI.Control.MPPotionEffect.SetActive(true);
                                yield return new UnityEngine.WaitForSeconds(2.1f);
                                scene.TutorialUI.Control.HPPotionEffect.SetActive(false);
                                scene.TutorialUI.Control.MPPotionEffect.SetActive(false);
                                effectPending = false;
                            }
                        }
                        /// <summary>
                        /// Active in the target world once step 3 of TutorialMercedes06 is
                        /// complete. It hides the main UI and starts a self talk on entry, keeps
                        /// the system message and the quest dialog close button hidden on every
                        /// frame, and shows the system message again on exit.
                        /// </summary>
                        class N07_Self : State
                        {
                            /// <summary>
                            /// Set by Build with the second argument 3; IsActive requires it to be
                            /// complete.
                            /// </summary>
                            Task.BinaryFlyweight task;
                            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

                            Dummy.BinaryFlyweight dummyElluelEntrance_01;
                            Dummy.BinaryFlyweight dummyDanika_01;
                            Dummy.BinaryFlyweight dummyPhilius_01;
                            Dummy.BinaryFlyweight dummyAstilda_01;

                            Dummy.BinaryFlyweight dummyElluelEntrance_02;
                            Dummy.BinaryFlyweight dummyDanika_02;
                            Dummy.BinaryFlyweight dummyPhilius_02;
                            Dummy.BinaryFlyweight dummyAstilda_02;

                            /// <summary>
                            /// Same lookups and null checks as N05's Build, with task step 3; any
                            /// null result returns false.
                            /// </summary>
                            public override bool Build()
                            {
                                task = Common.FindTask("TutorialMercedes06", 3);
                                if (null == task)
                                {
                                    return false;
                                }
                                world = Common.FindWorld("Fairyforest_02FrozenElluel_0");
                                if (null == world)
                                {
                                    return false;
                                }
                                dummyElluelEntrance_01 = Common.FindDummy("ElluelEntrance_01");
                                dummyDanika_01 = Common.FindDummy("Danika_01");
                                dummyPhilius_01 = Common.FindDummy("Philius_01");
                                dummyAstilda_01 = Common.FindDummy("Astilda_01");
                                if (null == dummyElluelEntrance_01 ||
                                    null == dummyDanika_01 ||
                                    null == dummyPhilius_01 ||
                                    null == dummyAstilda_01 ||
                                    null == dummyDanika_01)
                                {
                                    return false;
                                }
                                dummyElluelEntrance_02 = Common.FindDummy("ElluelEntrance_02");
                                dummyDanika_02 = Common.FindDummy("Danika_02");
                                dummyPhilius_02 = Common.FindDummy("Philius_02");
                                dummyAstilda_02 = Common.FindDummy("Astilda_02");
                                if (null == dummyElluelEntrance_02 ||
                                    null == dummyDanika_02 ||
                                    null == dummyPhilius_02 ||
                                    null == dummyAstilda_02 ||
                                    null == dummyDanika_02)
                                {
                                    return false;
                                }
                                return true;
                            }
                            // 활성화
                            public override bool IsActive()
                            {
                                // The world is checked before the quest, and both have to pass.
                                if (false == Common.CheckWorld(world))
                                {
                                    return false;
                                }
                                if (false == Common.CheckQuestComplete(task))
                                {
                                    return false;
                                }
                                return true;
                            }
                            // 완료
                            public override bool IsComplete()
                            {
                                // Same order as N05 without the bag wait: any other race
                                // completes, then a passed task, then a complete NextTask;
                                // otherwise the state stays incomplete.
                                if (false == Common.CheckRaceType(Common.Mercedes))
                                {
                                    return true;
                                }
                                if (true == Common.CheckQuestPass(task))
                                {
                                    return true;
                                }
                                if (true == Common.CheckQuestComplete(task.NextTask))
                                {
                                    return true;
                                }
                                return false;
                            }

                            /// <summary>
                            /// Starts SelfTalk as a coroutine through Common after hiding the main
                            /// UI.
                            /// </summary>
                            public override void OnEntry()
                            {
                                Common.HideMainUI();
                                Common.StartCoroutine(SelfTalk());
                            }

                            /// <summary>
                            /// Shows the system message again, reversing the HideSystemMessage call
                            /// OnUpdate makes on every frame.
                            /// </summary>
                            public override void OnExit()
                            {
                                Common.ShowSystemMessage();
                            }

                            /// <summary>
                            /// Besides the shared overrides, it hides the quest dialog's close
                            /// button and the system message every frame, so both stay hidden for
                            /// as long as the state runs.
                            /// </summary>
                            public override void OnUpdate()
                            {
                                Common.FakeLevel(250);
                                Common.ShowHpValue(false);
                                Common.ShowMpValue(false);
                                Common.ShowExpValue(false);
                                Common.ShowCombatObject(false);
                                Common.HideSelfQuestIcon();
                                Common.HideQuestDialogCloseButton();
                                Common.HideSystemMessage();
                                Common.HideAllWarp();
                                Common.ShowAgent(dummyElluelEntrance_01, 0.3f);
                                Common.ShowAgent(dummyDanika_01, 0.3f);
                                Common.ShowAgent(dummyPhilius_01, 0.3f);
                                Common.ShowAgent(dummyAstilda_01, 0.3f);

                                Common.HideAgent(dummyElluelEntrance_02, 0.0f);
                                Common.HideAgent(dummyDanika_02, 0.0f);
                                Common.HideAgent(dummyPhilius_02, 0.0f);
                                Common.HideAgent(dummyAstilda_02, 0.0f);
                            }

                            /// <summary>
                            /// The wait, page-selection, skip and NPC-contact hooks in this state
                            /// are empty.
                            /// </summary>
                            public override void OnWait()
                            {

                            }

                            public override void OnSelectNext(Page page)
                            {

                            }

                            public override void OnSelectRefuse(Page page)
                            {
                            }

                            public override void OnSelectAccept(Page page)
                            {
                            }

                            public override void OnSelectComplete(Page page)
                            {
                            }

                            public override void OnSkipTutorial(TutorialSkip.Flyweight flyweight)
                            {
                            }

                            public override void OnContactNPC()
                            {
                            }

                            /// <summary>
                            /// Calls Common.TalkSelf with false and ends with yield break, so the
                            /// coroutine finishes after that one call.
                            /// </summary>
                            System.Collections.IEnumerator SelfTalk()
                            {
                                Common.TalkSelf(false);
                                yield break;
                            }
                        }
                        /// <summary>
                        /// Same shape as N07, but bound to step 1 of TutorialMercedes07 and active
                        /// once that step has started. It differs from the earlier states in which
                        /// Astilda dummy it shows.
                        /// </summary>
                        class N08_Self : State
                        {
                            /// <summary>
                            /// Set by Build with the code TutorialMercedes07 and the second
                            /// argument 1.
                            /// </summary>
                            Task.BinaryFlyweight task;
                            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

                            Dummy.BinaryFlyweight dummyElluelEntrance_01;
                            Dummy.BinaryFlyweight dummyDanika_01;
                            Dummy.BinaryFlyweight dummyPhilius_01;
                            Dummy.BinaryFlyweight dummyAstilda_01;

                            Dummy.BinaryFlyweight dummyElluelEntrance_02;
                            Dummy.BinaryFlyweight dummyDanika_02;
                            Dummy.BinaryFlyweight dummyPhilius_02;
                            Dummy.BinaryFlyweight dummyAstilda_02;

                            /// <summary>
                            /// Same lookups and null checks as the other states, with this state's
                            /// task code; any null result returns false.
                            /// </summary>
                            public override bool Build()
                            {
                                task = Common.FindTask("TutorialMercedes07", 1);
                                if (null == task)
                                {
                                    return false;
                                }
                                world = Common.FindWorld("Fairyforest_02FrozenElluel_0");
                                if (null == world)
                                {
                                    return false;
                                }
                                dummyElluelEntrance_01 = Common.FindDummy("ElluelEntrance_01");
                                dummyDanika_01 = Common.FindDummy("Danika_01");
                                dummyPhilius_01 = Common.FindDummy("Philius_01");
                                dummyAstilda_01 = Common.FindDummy("Astilda_01");
                                if (null == dummyElluelEntrance_01 ||
                                    null == dummyDanika_01 ||
                                    null == dummyPhilius_01 ||
                                    null == dummyAstilda_01 ||
                                    null == dummyDanika_01)
                                {
                                    return false;
                                }
                                dummyElluelEntrance_02 = Common.FindDummy("ElluelEntrance_02");
                                dummyDanika_02 = Common.FindDummy("Danika_02");
                                dummyPhilius_02 = Common.FindDummy("Philius_02");
                                dummyAstilda_02 = Common.FindDummy("Astilda_02");
                                if (null == dummyElluelEntrance_02 ||
                                    null == dummyDanika_02 ||
                                    null == dummyPhilius_02 ||
                                    null == dummyAstilda_02 ||
                                    null == dummyDanika_02)
                                {
                                    return false;
                                }
                                return true;
                            }
                            // 활성화
                            public override bool IsActive()
                            {
                                // Requires the target world and Common.CheckQuestStart on the
                                // task, unlike the in-process or complete tests of the earlier
                                // states.
                                if (false == Common.CheckWorld(world))
                                {
                                    return false;
                                }
                                if (false == Common.CheckQuestStart(task))
                                {
                                    return false;
                                }
                                return true;
                            }
                            // 완료
                            public override bool IsComplete()
                            {
                                // Any other race completes, then a passed task, then a complete
                                // NextTask; otherwise the state stays incomplete.
                                if (false == Common.CheckRaceType(Common.Mercedes))
                                {
                                    return true;
                                }
                                if (true == Common.CheckQuestPass(task))
                                {
                                    return true;
                                }
                                if (true == Common.CheckQuestComplete(task.NextTask))
                                {
                                    return true;
                                }
                                return false;
                            }

                            /// <summary>
                            /// Hides the main UI and starts the same one-call SelfTalk coroutine as
                            /// N07.
                            /// </summary>
                            public override void OnEntry()
                            {
                                Common.HideMainUI();
                                Common.StartCoroutine(SelfTalk());
                            }

                            /// <summary>
                            /// Shows the system message that OnUpdate hides on every frame.
                            /// </summary>
                            public override void OnExit()
                            {
                                Common.ShowSystemMessage();
                            }

                            /// <summary>
                            /// Same per-frame overrides as N07. The agent calls show
                            /// ElluelEntrance, Danika and Philius from the _01 set together with
                            /// dummyAstilda_02, and hide dummyAstilda_01 together with the other
                            /// three _02 dummies.
                            /// </summary>
                            public override void OnUpdate()
                            {
                                Common.FakeLevel(250);
                                Common.ShowHpValue(false);
                                Common.ShowMpValue(false);
                                Common.ShowExpValue(false);
                                Common.ShowCombatObject(false);
                                Common.HideSelfQuestIcon();
                                Common.HideQuestDialogCloseButton();
                                Common.HideSystemMessage();
                                Common.HideAllWarp();
                                Common.ShowAgent(dummyElluelEntrance_01, 0.3f);
                                Common.ShowAgent(dummyDanika_01, 0.3f);
                                Common.ShowAgent(dummyPhilius_01, 0.3f);
                                Common.ShowAgent(dummyAstilda_02, 0.3f);

                                Common.HideAgent(dummyElluelEntrance_02, 0.0f);
                                Common.HideAgent(dummyDanika_02, 0.0f);
                                Common.HideAgent(dummyPhilius_02, 0.0f);
                                Common.HideAgent(dummyAstilda_01, 0.0f);
                            }

                            /// <summary>
                            /// The wait, page-selection, skip and NPC-contact hooks in this state
                            /// are empty.
                            /// </summary>
                            public override void OnWait()
                            {

                            }

                            public override void OnSelectNext(Page page)
                            {

                            }

                            public override void OnSelectRefuse(Page page)
                            {
                            }

                            public override void OnSelectAccept(Page page)
                            {
                            }

                            public override void OnSelectComplete(Page page)
                            {
                            }

                            public override void OnSkipTutorial(TutorialSkip.Flyweight flyweight)
                            {
                            }

                            public override void OnContactNPC()
                            {
                            }

                            /// <summary>
                            /// Calls Common.TalkSelf with false once, then ends the coroutine with
                            /// yield break.
                            /// </summary>
                            System.Collections.IEnumerator SelfTalk()
                            {
                                Common.TalkSelf(false);
                                yield break;
                            }
                        }
                    }
                }
            }
        }
    }
}
