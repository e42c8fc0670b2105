/*
 * Steers the player automatically through the current step of a quest. Play records a task step
 * and resets the per-run state. Update runs every frame: it stops on an expired event, a dead
 * player or a final step; it waits for the server's task entry and the start delay; it picks the
 * current or next step depending on whether the passives are filled; then it either lets
 * Navigation.OpenQuest take over or starts auto-hunt on a target in this world. Stop closes
 * navigation and popups, withdraws auto-hunt and stamps lastEndTick. taskFlyweight, runTask,
 * delay, enableControl and targetDummy are shared by all of these and are reset by both Play and
 * Stop.
 */
namespace NGameObject.NObject.NField {
    using global::Swift;
    using global::System;
    using global::UnityEngine;
    using global::System.Collections.Generic;
    using static Logic.NFeature.NProperty.Quest;
    using NGameProcess.NField.NFunction;
    using Logic.NPerform.NGame.NQuest;
    using Logic.NPerform.NGame.NUser;
    using Logic.NPerform.NGame.NSkill;
    using NGameObject.NControl.NMainInterface;
    using NGameProcess.NField.NHandler.NControl.NPopupControl;
    using NGameProcess.NField.NFunction.NUI;

    public class QuestNavigation {
        /// <summary>
        /// taskFlyweight is non-null exactly while navigation is playing. runTask is the server's
        /// entry for that quest. delay is the number of seconds left before Update acts.
        /// enableControl records that the auto-hunt enable messages have been sent.
        /// </summary>
        Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight taskFlyweight;
        Logic.NFeature.NProperty.Quest.Task runTask;
        float delay;
        bool enableControl;
        /// <summary>
        /// Environment.TickCount in milliseconds at the last Stop; IsClosing reads it.
        /// </summary>
        int lastEndTick;
        /// <summary>
        /// Counts seconds since the last periodic auto-hunt resend. Neither Play nor Stop resets
        /// it.
        /// </summary>
        float autoHuntSendAccum;

        public int LastEndTick {
            get { return this.lastEndTick; }
        }

        public bool IsPlaying {
            get { return this.taskFlyweight != null ? true : false; }
        }

        public bool IsClosing {
            get {
                // Reports the 500 ms just after Stop. For example, with Stop at tick 10000 and a
                // check at 10300, the difference is 300, which is below 500, so the result is
                // true.
                if (Environment.TickCount - this.lastEndTick < 500) {
                    return true;
                } else {
                    return false;
                }
            }
        }

        public Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight TargetDummy {
            get { return this.targetDummy; }
        }

        public Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight Task {
            get { return this.taskFlyweight; }
        }

        public Logic.NFeature.NProperty.Quest.Task RunTask {
            get { return this.runTask; }
        }

        Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight targetDummy;

        bool restore;
        public void Play(Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight taskFlyweight, bool restore = false) {
            // Tutorial steps are ignored, and whatever navigation is already running stays
            // untouched.
            if (taskFlyweight.Quest.Sort == Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight.ESort.Tutorial) {
                return;
            }
            // A full bag (Size at or below NumerableItemCount) shows both notices and refuses to
            // start, leaving the current state unchanged.
            if (Logic.Static.Entity.User.Bag.Size <= Logic.Static.Entity.User.Bag.NumerableItemCount) {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("QuestNavigation_InventoryFull");
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("QuestNavigation_InventoryFullRetry");
                return;
            }
            // Update stops immediately when a step has no NextTask. So when given a final step
            // that has a previous step, Play runs the previous step instead.
            if (taskFlyweight.NextTask == null && taskFlyweight.BeforeTask != null) {
                taskFlyweight = taskFlyweight.BeforeTask;
            }
            this.taskFlyweight = taskFlyweight;
            this.runTask = null;
            this.delay = 0f;
            this.enableControl = false;
            this.targetDummy = null;
            this.restore = restore;
            Field field = Static.Instance.Field;
            // The config value is in milliseconds and is divided by 1000 into seconds. The delay
            // applies when either the current world or the task's quest field world is of
            // QuestField type.
            if (field.World.Flyweight.Logic.Emigrater.eType == Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.QuestField) {
                this.delay = Logic.NConfig.Static.NLogic.Quest.NavigationDelayTick / 1000f;
            }
            if (!taskFlyweight.QuestField.Null && taskFlyweight.QuestField.World.Emigrater.eType == Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.QuestField) {
                this.delay = Logic.NConfig.Static.NLogic.Quest.NavigationDelayTick / 1000f;
            }
            NGameProcess.NField.NFunction.NUI.NMainInterface.QuestPanel.UpdatePage();
        }

        /// <summary>
        /// Also reached on every failure path in Update. The disable messages go out only if
        /// auto-hunt had been enabled, and only while a channel exists. restore suppresses only the
        /// AutoHunt_QuestEnd notice.
        /// </summary>
        public void Stop(bool restore = false) {
            Field field = Static.Instance.Field;
            if (field.Navigation.Active) {
                field.Navigation.Close();
            }
            if (field.AutoMovePopup != null) {
                NGameProcess.NField.NFunction.AutoMovePopup.Close();
            }
            if (NGameProcess.NField.NFunction.NUI.NMainInterface.QuestPanel.IsFocusNavigation()) {
                NGameProcess.NField.NFunction.NUI.NMainInterface.QuestPanel.ReleaseNavigation();
            }
            Logic.Static.Entity.User.Property.Control.NavigateWorld = false;
            field.MainInterface.Control.ControlContainer.AutoHuntButton.SetState(false, true);
            if (this.enableControl) {
                if (!restore) {
                    SystemMessage.Notify("AutoHunt_QuestEnd");
                }
                if (Logic.Static.Entity.Channel != null) {
                    CN_DisableAutoHunt.Send();
                    CN_EnableControl.Send(false, false);
                }
            }
            this.taskFlyweight = null;
            this.runTask = null;
            this.delay = 0f;
            this.enableControl = false;
            this.targetDummy = null;
            // Stamps the stop time that IsClosing measures from.
            this.lastEndTick = Environment.TickCount;
            NGameProcess.NField.NFunction.NUI.NMainInterface.QuestPanel.UpdatePage();
        }

        /// <summary>
        /// Sets the warp delay even when nothing is playing, but stops navigation only while
        /// auto-hunt control is enabled.
        /// </summary>
        public void OnWarp(Logic.NTable.NFlyweight.NWorld.Place.Flyweight place) {
            if (place.World.Emigrater.eType == Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.QuestField) {
                this.delay = Logic.NConfig.Static.NLogic.Quest.NavigationDelayTick / 1000f;
            }
            if (!this.enableControl) {
                return;
            }
            this.Stop();
        }

        public void Update() {
            if (this.taskFlyweight == null) {
                return;
            }
            // For an event quest, any time outside the Start–End window cancels a pending world
            // navigation and stops.
            if (!this.taskFlyweight.Quest.Event.Null) {
                DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                if (now < this.taskFlyweight.Quest.Event.StartTime || this.taskFlyweight.Quest.Event.EndTime < now) {
                    if (Logic.Static.Entity.User.Property.Control.NavigateWorld) {
                        Logic.NPerform.NGame.NWorld.CN_CancelNavigateWorld.Send();
                    }
                    this.Stop();
                    return;
                }
            }
            Field field = Static.Instance.Field;
            // While the PC has not entered or is inactive, Update waits without stopping.
            if (!field.PC.ActionNew.IsEnter || !field.PC.ActionNew.Stock.Base.IsActive) {
                return;
            }
            // A step with no NextTask cannot be advanced, and a dead PC cannot navigate, so either
            // case ends navigation.
            if (this.taskFlyweight.NextTask == null || field.PC.ActionNew.IsDead) {
                this.Stop();
                return;
            }
            // While world navigation is in progress, Update only tries to mount. The set-item
            // vehicle is preferred over the equipped one, and only when the PC is not riding and
            // its Extra.Type is 1. This early return also skips the periodic resend at the end.
            if (Logic.Static.Entity.User.Property.Control.NavigateWorld) {
                if (!field.PC.ActionNew.IsRide && field.PC.ActionNew.Stock.Base.IsActive && field.PC.ActionNew.Stock.Extra.Type == 1) {
                    if (Logic.Static.Entity.User.Property.Suit.SetItemVehicle != null) {
                        QA_RideEnter.Send(global::Logic.NFeature.NProperty.Suit.VehicleType.ItemSet_Vehicle);
                    } else if (Logic.Static.Entity.User.Property.Suit.EquipVehicle) {
                        QA_RideEnter.Send(global::Logic.NFeature.NProperty.Suit.VehicleType.General_Vehicle);
                    }
                }
                return;
            } else {
                // An open quest dialog pauses navigation for this frame.
                if (field.QuestDialog != null) {
                    return;
                }
                // The server's task entry may arrive after Play, so wait for it: a hand-in plays the
                // step it hands in before the server answers, while the entry is still the step
                // before. Once it has been seen, losing it means the quest ended and navigation stops.
                if (this.runTask == null) {
                    // An entry for an earlier SubIndex is discarded and retried next frame. For
                    // example, if Play ran SubIndex 3 and the server still holds 2, runTask goes
                    // back to null and Update waits.
                    if (!Logic.Static.Entity.User.Property.Quest.TaskTree.TryGetValue(this.taskFlyweight.QuestIndex, out this.runTask) || this.runTask.TaskFlyweight.SubIndex < this.taskFlyweight.SubIndex) {
                        this.runTask = null;
                        return;
                    }
                } else if (!Logic.Static.Entity.User.Property.Quest.TaskTree.ContainsKey(this.taskFlyweight.QuestIndex)) {
                    this.Stop();
                    return;
                }
                // Counts the delay down by frame time and clamps it to zero. For example, 1.5 s at
                // 0.016 s per frame takes about 94 frames.
                if (0f < this.delay) {
                    this.delay -= Time.deltaTime;
                    if (0f < this.delay) {
                        return;
                    }
                    this.delay = 0f;
                }
                // ready stays true only if every passive has reached its required count. One
                // short, for example 4 of 5, makes it false. An empty PassiveTree leaves it true.
                bool ready = true;
                var e = this.runTask.PassiveTree.GetEnumerator();
                while (e.MoveNext()) {
                    KeyValuePair<byte, Passive> pair = e.Current;
                    if (pair.Value.Flyweight.Count > pair.Value.Count) {
                        ready = false;
                        break;
                    }
                }
                // When the passives are done, the next step becomes the target for searching and
                // navigation.
                var passiveFlyweight = this.taskFlyweight;
                if (ready && this.taskFlyweight.NextTask != null) {
                    passiveFlyweight = this.taskFlyweight.NextTask;
                }
                Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight searchedTargetDummy = NGameProcess.NField.NFunction.Quest.SearchTarget(passiveFlyweight);
                // A target change while a target was already held adopts the new target, restarts
                // the delay and withdraws auto-hunt. This branch is skipped when no target is held
                // yet, as on the first pass.
                if (this.targetDummy != null && this.targetDummy != searchedTargetDummy) {
                    this.targetDummy = searchedTargetDummy;
                    this.delay = Logic.NConfig.Static.NLogic.Quest.NavigationDelayTick / 1000f;
                    if (this.enableControl) {
                        this.enableControl = false;
                        if (Logic.Static.Entity.Channel != null) {
                            CN_DisableAutoHunt.Send();
                            CN_EnableControl.Send(false, false);
                        }
                    }
                    return;
                }
                Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight emigrateWorldFlyweight;
                // OpenQuest also writes targetDummy. When it returns true, it has taken over
                // movement, so auto-hunt is dropped. Here only CN_DisableAutoHunt is sent, not
                // CN_EnableControl(false).
                if (NGameProcess.NField.NFunction.Navigation.OpenQuest(passiveFlyweight, out emigrateWorldFlyweight, out this.targetDummy)) {
                    if (this.enableControl) {
                        this.enableControl = false;
                        CN_DisableAutoHunt.Send();
                    }
                    return;
                }
                // The passives are done and OpenQuest did not take over, so there is nothing left
                // to hunt.
                if (ready) {
                    this.Stop();
                    return;
                }
                // Auto-hunt needs a target in the world the PC is currently in.
                if (this.targetDummy == null || emigrateWorldFlyweight != field.World.Flyweight.Logic) {
                    this.Stop();
                    return;
                }
                if (!field.World.Flyweight.Logic.EnableControl) {
                    this.Stop();
                    return;
                }
                // The bag is checked again during the run, because hunting may fill it.
                if (Logic.Static.Entity.User.Bag.Size <= Logic.Static.Entity.User.Bag.NumerableItemCount) {
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("QuestNavigation_InventoryFull");
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("QuestNavigation_InventoryFullRetry");
                    this.Stop();
                    return;
                }
                // Navigation starts only if it is not already active, and with an empty warp
                // exclusion list.
                if (!field.Navigation.Active) {
                    var ExceptMoveReserveZoneNoTree = new List<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight>();
                    field.Navigation.Start(passiveFlyweight, this.targetDummy, ExceptMoveReserveZoneNoTree);
                }
                // The PC dismounts before auto-hunting.
                if (field.PC.ActionNew.IsRide) {
                    QA_RideLeave.Send();
                }
                // Runs once per enable. It focuses the quest panel on this quest and sends the
                // quest index, the SubIndex truncated to a byte, and the target index.
                if (!this.enableControl) {
                    this.enableControl = true;
                    QuestPanel questPanel = field.MainInterface.Control.QuestPanel;
                    questPanel.SelectQuest = this.taskFlyweight.Quest;
                    CN_EnableAutoHunt.Send(this.taskFlyweight.QuestIndex, (byte)this.taskFlyweight.SubIndex, this.targetDummy.Index);
                    CN_EnableControl.Send(true, false);
                }
            }
            // Reaching this point means every check above passed this frame, so targetDummy is
            // set. The request is resent once more than 3 s have accumulated, and the accumulator
            // then resets to zero, dropping any overshoot. For example, at 0.5 s frames it resends
            // on the 7th frame (3.5 s).
            if (this.enableControl && this.taskFlyweight != null) {
                this.autoHuntSendAccum += Time.deltaTime;
                if (this.autoHuntSendAccum > 3) {
                    this.autoHuntSendAccum = 0f;
                    CN_EnableAutoHunt.Send(this.taskFlyweight.QuestIndex, (byte)this.taskFlyweight.SubIndex, this.targetDummy.Index);
                }
            }
        }


    }
}
