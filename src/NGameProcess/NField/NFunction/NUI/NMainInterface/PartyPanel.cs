/*
 * Drives the party side panel of the main interface through static calls on the shared field UI
 * object and the player's party state. Initialize hides the panel and attaches a handler to each
 * button. Open and Close show or hide the root object and set the side panel container's flag.
 * Enable opens the inner panel and calls UpdatePanel. UpdatePanel picks the single view when the
 * player has no party and the party view otherwise. The party view fills member slots with the
 * leader at slot 0, then positions the auto-match cancel button and toggles the multi-party info
 * button from the filled slot count.
 */
namespace NGameProcess.NField.NFunction.NUI.NMainInterface
{
    using System;
    using UnityEngine;

    public static class PartyPanel
    {
        public static void Initialize()
        {
            // Starts from the closed state, so the panel stays hidden until Open is called.
            Close();

            var cs = NGameObject.NObject.Static.Instance.Field;
            var e = cs.MainInterface.Control.PartyPanel;

            // The new mark begins hidden and is shown only by MarkNew.
            e.NewMark.SetActive(false);

            e.ToggleButton.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterface.NPartyPanel.Toggle();
            e.Single.CreateButton.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterface.NPartyPanel.NSingle.Create();
            e.Single.JoinButton.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterface.NPartyPanel.NSingle.Join();
            e.Single.AutoJoinCancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterface.NPartyPanel.NSingle.CancelAutoJoin();

            e.Party.AutoMatchCancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterface.NPartyPanel.NParty.CancelAutoMatch();
            e.Party.MultiPartyInfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterface.NPartyPanel.NParty.ShowPopup();
            e.Single.DisableCreateButton.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterface.NPartyPanel.NSingle.DisableCreate();
            e.Single.DisableJoinButton.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterface.NPartyPanel.NSingle.DisableJoin();
        }

        /// <summary>
        /// enable chooses whether the inner panel opens or stays collapsed. Opening passes
        /// direct=false, so a pending new mark stays visible.
        /// </summary>
        public static void Open(bool enable)
        {
            var cs = NGameObject.NObject.Static.Instance.Field;
            var e = cs.MainInterface.Control.PartyPanel;

            e.gameObject.SetActive(true);
            cs.MainInterface.Control.SidePanelContainer.EnablePartyPanel = true;

            // Both branches also sync the toggle button's state.
            if (false == enable)
                Disable();
            else
                Enable(false);
        }

        public static void Close()
        {
            var cs = NGameObject.NObject.Static.Instance.Field;
            var e = cs.MainInterface.Control.PartyPanel;

            // Clears the container flag that Open set, then hides the root object.
            cs.MainInterface.Control.SidePanelContainer.EnablePartyPanel = false;
            e.gameObject.SetActive(false);
        }

        public static bool IsActive()
        {
            return NGameObject.NObject.Static.Instance.Field.MainInterface.Control.PartyPanel.gameObject.activeSelf;
        }

        /// <summary>
        /// direct=true means the user opened the panel, so the new mark is cleared. The Open path
        /// passes false to keep it.
        /// </summary>
        public static void Enable(bool direct = true)
        {
            var cs = NGameObject.NObject.Static.Instance.Field;
            var e = cs.MainInterface.Control.PartyPanel;

            e.Panel.SetActive(true);
            e.ToggleButton.SetState(true, true);

            if (true == direct)
                e.NewMark.SetActive(false);

            UpdatePanel();
        }

        /// <summary>
        /// Swaps between the normal create/join button set and the disabled set. Only one of the
        /// two is active at a time.
        /// </summary>
        public static void DungeonMode(bool active)
        {
            var cs = NGameObject.NObject.Static.Instance.Field;
            var e = cs.MainInterface.Control.PartyPanel;

            if (true == active)
            {
                e.Single.ButtonSet.SetActive(false);
                e.Single.DisableButtonSet.SetActive(true);
            }
            else
            {
                e.Single.ButtonSet.SetActive(true);
                e.Single.DisableButtonSet.SetActive(false);
            }
        }

        public static void SetWorldType(string type)
        {
            var cs = NGameObject.NObject.Static.Instance.Field;
            var e = cs.MainInterface.Control.PartyPanel;
            e.Single.WorldType = type;
        }

        /// <summary>
        /// WorldType must already be set through SetWorldType, because Equals is called on it
        /// directly. The world types listed in the first check and those in the chain below are the
        /// same eight.
        /// </summary>
        public static void WorldTypeCheck()
        {
            var cs = NGameObject.NObject.Static.Instance.Field;
            var e = cs.MainInterface.Control.PartyPanel;

            if (e.Single.WorldType.Equals("WaitRoom") ||
                e.Single.WorldType.Equals("ThemaDungeon") ||
                e.Single.WorldType.Equals("ThemaWaitRoom") ||
                e.Single.WorldType.Equals("ExpeditionDungeon") ||
                e.Single.WorldType.Equals("EliteDungeon") || 
                e.Single.WorldType.Equals("MiniDungeon") ||
                e.Single.WorldType.Equals("ExpeditionWaitRoom") ||
                e.Single.WorldType.Equals("SingleDungeon") 
                )
            {
                // Entering one of these world types cancels a running auto join, both in the
                // player state and through Party.AutomaticJoin, and hides the auto join indicator.
                if (true == Logic.Static.Entity.User.Property.Player.AutoJoin)
                {
                    Logic.Static.Entity.User.Property.Player.AutoJoin = false;
                    Party.AutomaticJoin(false);
                    e.Single.AutoJoin.SetActive(false);
                }
            }

            if (e.Single.WorldType.Equals("WaitRoom"))
            {
                DungeonMode(true);
            } //퀘스트 던전안
            else if (e.Single.WorldType.Equals("ThemaDungeon"))
            {

                DungeonMode(true);
            } // 테마 던전안
            else if (e.Single.WorldType.Equals("ThemaWaitRoom"))
            {
                DungeonMode(true);
            } //테마 대기실
            else if (e.Single.WorldType.Equals("ExpeditionDungeon"))
            {

                DungeonMode(true);
            }  //원정
            else if (e.Single.WorldType.Equals("ExpeditionWaitRoom"))
            {
                DungeonMode(true);
            } // 원정 대기실
            else if (e.Single.WorldType.Equals("EliteDungeon"))
            {
                DungeonMode(true);
            } //엘리트
            else if (e.Single.WorldType.Equals("SingleDungeon") || e.Single.WorldType.Equals("MiniDungeon"))
            {
                DungeonMode(true);
            }
            else 
            {
                // Any other world type, such as one not in the list, restores the normal
                // create/join buttons.
                DungeonMode(false);
            }
        }

        public static void Disable()
        {
            var cs = NGameObject.NObject.Static.Instance.Field;
            var e = cs.MainInterface.Control.PartyPanel;

            e.Panel.SetActive(false);
            e.ToggleButton.SetState(false, true);
        }

        public static bool IsActivePanel()
        {
            return NGameObject.NObject.Static.Instance.Field.MainInterface.Control.PartyPanel.Panel.activeSelf;
        }

        /// <summary>
        /// The assert expects the player to have no party. UpdatePanel only calls this method in
        /// that case.
        /// </summary>
        private static void UpdateSingle()
        {
            const bool assert = false;
            Swift.Infra.Trace.Assert(assert == IsJoining());

            var x = NGameObject.NObject.Static.Instance.Field;

            var c = x.MainInterface.Control.PartyPanel;
            var s = c.Single;
            var p = c.Party;

            s.gameObject.SetActive(true);
            p.gameObject.SetActive(false);

            // Every party member slot is reset even though the party view is hidden, so stale
            // members do not reappear when a party forms.
            for (int i = 0, cnt = p.MemberList.Count; i < cnt; ++i)
            {
                var m = p.MemberList[i];
                m.Initialize();
            }

            // Without auto join, WorldTypeCheck picks which button set to show. During auto join,
            // both button sets are hidden and only the auto join indicator is shown.
            if (false == Logic.Static.Entity.User.Property.Player.AutoJoin)
            {
                WorldTypeCheck();
                s.AutoJoin.SetActive(false);
            }
            else
            {
                s.AutoJoin.SetActive(true);
                s.ButtonSet.SetActive(false);

                s.DisableButtonSet.SetActive(false);
            }
        }

        /// <summary>
        /// The assert expects the player to be in a party, which is the case in which UpdatePanel
        /// calls this method.
        /// </summary>
        private static void UpdateParty()
        {
            const bool assert = true;

            var isAssert = true == assert;
            var _new = IsJoining();
            Swift.Infra.Trace.Assert(isAssert == _new);

            var x = NGameObject.NObject.Static.Instance.Field;

            var c = x.MainInterface.Control.PartyPanel;
            var s = c.Single;
            var p = c.Party;

            p.gameObject.SetActive(true);
            s.gameObject.SetActive(false);

            // ** 맴버

            NGameObject.NControl.NMainInterface.NPartyPanel.Party.MemberSlot lastSlot = null; 
            // index is the next free slot. Slot 0 is reserved for the leader, so filling starts at
            // 1.
            int index = 0;

            var g = Logic.Static.Entity.User.Property.Player.Party;

            using (var ie = g.UserTree.GetEnumerator())
            {
                index = 1;
                while (true == ie.MoveNext())
                {
                    // Partners beyond the slot list are not shown.
                    if (index >= p.MemberList.Count)
                        break;

                    var m = p.MemberList[index];
                    lastSlot = m;

                    var current = ie.Current;
                    
                    var isLeader = false;
                    var isLine = false;

                    // isLine is passed only to the first non-leader slot (index 1), which then
                    // shows the member count.
                    if (1 == index)
                        isLine = true;

                    if (null != g.Leader)
                        isLeader = (g.Leader.CharNo == current.Value.CharNo) ? true : false;

                    // The leader is written to slot 0 and does not advance index. For example,
                    // partners [A(leader), B] put A in slot 0, B in slot 1, and leave index at 2.
                    if (true == isLeader)
                        SetSlot(p.MemberList[0], current.Value, isLeader);
                    else
                    {
                        SetSlot(m, current.Value, isLeader, isLine);
                        ++index;
                    }
                }
            }

            // The local player is not in UserTree, so it is placed last. It takes slot 0 as leader
            // when there is no leader or when the player is the leader. Otherwise it takes the
            // next free slot. Continuing the example, the player goes to slot 2 and index becomes
            // 3.
            if (null == g.Leader)
                SetSlotMy(p.MemberList[0], true);
            else if (g.Leader.CharNo != Logic.Static.Entity.User.Property.Player.CharNo)
            {
                var isLine = false;
                if (1 == index)
                    isLine = true;

                var m = p.MemberList[index];
                lastSlot = m;

                SetSlotMy(p.MemberList[index], false, isLine);
                ++index;
            }
            else
                SetSlotMy(p.MemberList[0], true);

            // Slots from index onward are reset, which clears members who have left since the last
            // update.
            for (int i = index, cnt = p.MemberList.Count; i < cnt; ++i)
            {
                var m = p.MemberList[i];
                m.Initialize();
            }

            //위치 지정
            UnityEngine.Vector3 lastPos = p.MemberList[0].GameObject.transform.localPosition;
            // The button is anchored below the last slot that was written. If no slot was written,
            // slot 0 is used.
            if (lastSlot != null) 
            {
                lastPos = lastSlot.GameObject.transform.localPosition;
            }
            // The auto-match cancel button sits 34 units below that slot, and only while fewer
            // than 6 slots are filled.
            if (Logic.Static.Entity.User.Property.Player.AutoInvite == true)
            {
                lastPos.y -= 34;
                if (6 > index)
                {
                    p.AutoMatchCancelButton.Enable();
                    p.AutoMatchCancelButton.transform.localPosition = lastPos;
                }
                else
                    p.AutoMatchCancelButton.Disable();
            }
            else
            {
                p.AutoMatchCancelButton.Disable();
            }

            // index now equals the number of filled slots. With 3 filled, as in the example, the
            // info button is enabled. With 4 or more, it is disabled.
            if (4 > index)
            {
                p.MultiPartyInfoButton.Enable();
            }
            else
            {
                p.MultiPartyInfoButton.Disable();
            }
        }

        public static void UpdatePanel()
        {
            var x = NGameObject.NObject.Static.Instance.Field;
            
            var c = x.MainInterface.Control.PartyPanel;
            var s = c.Single;
            var p = c.Party;
            
            var joining = IsJoining();
            if (false == joining)
                UpdateSingle();
            else
                UpdateParty();
        }

        /// <summary>
        /// Party membership is defined only as a non-null Party on the player.
        /// </summary>
        public static bool IsJoining()
        {
            var g = Logic.Static.Entity.User.Property.Player.Party;
            if (null != g)
                return true;

            return false;
        }

        /// <summary>
        /// Reports false when the root object is hidden, whatever the mark's own state.
        /// </summary>
        public static bool ExistNew()
        {
            if (false == IsActive())
                return false;
            
            var x = NGameObject.NObject.Static.Instance.Field;
            var c = x.MainInterface.Control.PartyPanel;

            return c.NewMark.activeSelf;
        }

        public static void MarkNew()
        {
            // The mark is skipped only when all three are active: the quest panel, this inner
            // panel and the side container.
            if (true == QuestPanel.IsActive() && true == IsActivePanel() && SidePanelContainer.IsActivePanel())
                return;

            var x = NGameObject.NObject.Static.Instance.Field;

            var c = x.MainInterface.Control.PartyPanel;
            c.NewMark.SetActive(true);
        }

        /// <summary>
        /// Fills one slot from a remote partner's data. viewCount adds the "[count/max]" label, and
        /// isLeader controls the leader and experience marks.
        /// </summary>
        private static void SetSlot(NGameObject.NControl.NMainInterface.NPartyPanel.Party.MemberSlot slot, Logic.NFeature.Party.Partner partner, bool isLeader, bool viewCount = false)
        {
            Swift.Infra.Trace.Assert(null != partner);

            slot.CharNo = partner.CharNo;
            slot.Level.SetText("Lv. " + partner.Level, false);
            slot.Name.SetText(partner.CharName, false);
            // 리더
            slot.LeaderMark.SetActive(isLeader);
            
            // HP is cast to float before dividing, so the slider receives a fraction instead of an
            // integer quotient.
            var value = (float)partner.Health / partner.MaxHealth;

            slot.HpSlider.SetValue(value);
            slot.GameObject.SetActive(true);
            
            if (viewCount) 
            {
                var g = Logic.Static.Entity.User.Property.Player.Party;
                var ie = g.UserTree.GetEnumerator();

                // The count adds 1 for the local player, who is not in UserTree. For example, 2
                // entries with a MaxUser of 5 show "[3/6]".
                var count = 1 + g.UserTree.Count;
                var max = Logic.Static.Entity.User.Property.World.Flyweight.Emigrater.MaxUser;
                // The shown maximum is 4 when MaxUser is 4 and 6 otherwise.
                if (max != 4)
                    max = 6;
                slot.count.SetActive(true);
                slot.count.SetText("[" + count + "/" + max + "]", false);
                
            }
            else
            {
                slot.count.SetActive(false);
            }

            // Only the leader shows an experience mark: On when PartyExp is set, Off otherwise.
            // Other members show neither.
            if (true == isLeader && true == Logic.Static.Entity.User.Property.Player.PartyExp)
            {
                slot.Exp_On.SetActive(true);
                slot.Exp_Off.SetActive(false);
            }
            else if (true == isLeader)
            {
                slot.Exp_On.SetActive(false);
                slot.Exp_Off.SetActive(true);
            }
            else
            {
                slot.Exp_On.SetActive(false);
                slot.Exp_Off.SetActive(false);
            }

            // For a resting partner, the level text is replaced by elapsed minutes since
            // checkTime, using only time-of-day seconds.
            if (true == partner.PartnerRest)
            {
                var time = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                var current = time.Hour * 3600 + time.Minute * 60 + time.Second;
                var last = partner.checkTime.Hour * 3600 + partner.checkTime.Minute * 60 + partner.checkTime.Second; 

                // For example, 10:05:30 (36330 s) minus 10:00:00 (36000 s) is 330 s, which becomes
                // 5 minutes. The value is capped at 99.
                var num = (int)((current - last)/60);

                if( num > 99) { num = 99; };

                slot.RestText.SetActive(true);
                slot.Level.SetActive(false);
                var message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Ui_Party_PartyPopup_Text_1");
                slot.RestText.SetText(string.Format(message, num), false);
            }
            else
            {
                slot.RestText.SetActive(false);
                slot.Level.SetActive(true);
            }
        }

        /// <summary>
        /// Same layout as SetSlot, but the data comes from the local player's own level, actor
        /// health and battler max health.
        /// </summary>
        private static void SetSlotMy(NGameObject.NControl.NMainInterface.NPartyPanel.Party.MemberSlot slot, bool isLeader, bool viewCount = false)
        {
            var player = Logic.Static.Entity.User.Property.Player;
            var level = player.Level.Level.Index.Value;
            var hp = Logic.Static.Entity.User.Property.Actor.Health64;
            var maxHp = Logic.Static.Entity.User.Property.Battler.Result.MaxHealth64;
            var party = Logic.Static.Entity.User.Property.Player.Party;
            slot.CharNo = player.CharNo;
            slot.Level.SetText("Lv. " + level, false);
            slot.Name.SetText(player.CharName, false);
            // 리더
            slot.LeaderMark.SetActive(isLeader);

            var value = (float)hp / maxHp;

            slot.HpSlider.SetValue(value);
            slot.GameObject.SetActive(true);
            
            if (viewCount) 
            {
                // Reads the party even though this is the player's own slot. It is called only
                // from UpdateParty, where the party exists.
                var g = party;
                var ie = g.UserTree.GetEnumerator();

                var count = 1 + g.UserTree.Count;
                var max = Logic.Static.Entity.User.Property.World.Flyweight.Emigrater.MaxUser;
                if (max != 4)
                    max = 6;
                slot.count.SetActive(true);
                slot.count.SetText("[" + count + "/" + max + "]", false);
            }
            else
            {
                slot.count.SetActive(false);
            }

            if (true == isLeader && true == Logic.Static.Entity.User.Property.Player.PartyExp)
            {
                slot.Exp_On.SetActive(true);
                slot.Exp_Off.SetActive(false);
            }
            else if (true == isLeader)
            {
                slot.Exp_On.SetActive(false);
                slot.Exp_Off.SetActive(true);
            }
            else
            {
                slot.Exp_On.SetActive(false);
                slot.Exp_Off.SetActive(false);
            }

            if (true == party.myRest)
            {
                var time = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                var current = time.Hour * 3600 + time.Minute * 60 + time.Second;
                // The extra 180 seconds added to checkTime makes the shown minutes three lower
                // than SetSlot would show for the same times.
                var last = party.checkTime.Hour * 3600 + party.checkTime.Minute * 60 + party.checkTime.Second + 180; 

                var num = (int)((current - last)/60);

                if( num > 99) { num = 99; };
                slot.RestText.SetActive(true);
                slot.Level.SetActive(false);
                var message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Ui_Party_PartyPopup_Text_1");
                slot.RestText.SetText(string.Format(message, num), false);

            }
            else
            {
                slot.RestText.SetActive(false);
                slot.Level.SetActive(true);
            }
        }
    }
}
