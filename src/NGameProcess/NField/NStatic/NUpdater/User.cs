/*
 * Runs the player's per-frame field logic in three steps that Update calls in order:
 * Update_Common, AutoSkillLearnUpdate, then ExpirePeriodUpdate. LateUpdate then advances effect
 * sounds and effects. Update_Common first ticks field subsystems unconditionally. Only once the
 * player character exists, has entered and is not pending does it apply the user's queued actions,
 * advance the action at the server tick or the time-slow fake tick, and refresh quest,
 * invincibility, navigation and auto-quest state. The accum field carries the auto-quest timer
 * from frame to frame.
 */
using System;
using System.Collections.Generic;

namespace NGameProcess.NField.NStatic.NUpdater
{
    internal static class User
    {
        /// <summary>
        /// Seconds gathered across frames toward the next auto-quest step; reset to zero each time
        /// a step runs.
        /// </summary>
        static float accum = 0;

        static Logic.NFeature.IAgent lastNearAgent = null;

        static float targetAccum = 0;

        static DateTime lastUpdateTime = DateTime.MinValue;

        public static void Update_Common()
        {
			// These updates run before the player guards below, so they still tick while the
			// player character is missing or has not yet entered.
			NGameObject.NObject.Static.Instance.Field.GuildAgit.Update();
			NGameObject.NObject.Static.Instance.Field.AttackTimer.Update();
            NGameObject.NObject.Static.Instance.Field.ChitChatManager.Update();
            NGameObject.NObject.Static.Instance.Field.RecommendFriend.Update();
			NGameObject.NObject.Static.Instance.Field.AnnounceFontManager.Update();
            if (null != NGameObject.NObject.Static.Instance.Field.PC)
                NGameObject.NObject.Static.Instance.Field.PC.SkillAim.Update();
            NGameObject.NObject.Static.Instance.Field.DutyFestival.Update();
            NGameObject.NObject.Static.Instance.Field.StarforceGauge.Update();
            NGameObject.NObject.Static.Instance.Field.DutyRing.Update();
            NGameObject.NObject.Static.Instance.Field.QuizDungeon.Update();

			NGameProcess.NField.NFunction.SkillPreProcess.Update();
			NGameProcess.NField.NFunction.DamageFont2.Update();
			NGameProcess.NField.NFunction.TotemRemoteControl.Update();
            NGameProcess.NField.NFunction.Combo.Update();

            // Each guard ends the whole method, so everything after it is skipped until the player
            // is fully entered and not pending, including the gacha, event serial and duty
            // refreshes at the end.
            if (null == NGameObject.NObject.Static.Instance.Field.PC) return;
            if (null == NGameObject.NObject.Static.Instance.Field.PC.gameObject) return;
            if (false == NGameObject.NObject.Static.Instance.Field.PC.ActionNew.IsEnter) return;
            if (null == NGameObject.NObject.Static.Instance.Field.PC.Creature) return;
            if (NGameObject.NObject.Static.Instance.Field.PC.IsPending) return;


            // Queued actions whose tick has arrived are applied before the action update below, so
            // that update sees them this frame.
            _Common.UpdateAction(Logic.Static.Entity.User);


			// The server tick is used for the action update and the invincibility window, unless
			// an active time slow that has not timed out supplies its fake tick instead.
			ulong tick = Logic.Static.Entity.ServerTick;


			NGameObject.NObject.NField.TimeSlow slow = NGameObject.NObject.Static.Instance.Field.TimeSlow;
			if (slow.Active)
			{
				// Once the slow has timed out, the player is restored to normal speed and this
				// frame keeps the real server tick.
				if (slow.Timeover)
					NGameProcess.NField.NFunction.Action.RestoreSlowToNormal(NGameObject.NObject.Static.Instance.Field.PC);
				else
                    tick = slow.FakeTick;
			}


            NGameProcess.NField.NFunction.Action.Update(tick, NGameObject.NObject.Static.Instance.Field.PC, true);


            if (NGameObject.NObject.Static.Instance.Field.PC.ActionNew.BaseDirection == false)
                NGameObject.NObject.Static.Instance.Field.Camera.LookDirection = 0;
            else if (NGameObject.NObject.Static.Instance.Field.PC.ActionNew.BaseDirection == true)
                NGameObject.NObject.Static.Instance.Field.Camera.LookDirection = 1;


                NGameObject.NObject.Field f = NGameObject.NObject.Static.Instance.Field;

                // RefreshQuest is a one-shot flag: the icon, navigation, panel list and warp
                // refresh run once, then the flag is cleared until something sets it again.
                if (NGameObject.NObject.Static.Instance.Field.PC.RefreshQuest)
                {
                    NGameProcess.NField.NFunction.Quest.RefreshSelfQuestIcon();
                    NGameObject.NObject.Static.Instance.Field.Navigation.UpdateQuest();
                    NGameObject.NObject.Static.Instance.Field.PC.RefreshQuest = false;

                    // NewArrival is cleared as soon as the menu and panel are marked new, so each
                    // arrival raises the mark once.
                    if (f.Quest.NewArrival)
                    {
                        f.Quest.NewArrival = false;
                        NGameProcess.NField.NFunction.NUI.Menu.SetNewMark(NGameObject.NControl.Menu.EType.Quest, true);
                        NGameProcess.NField.NFunction.NUI.NMainInterface.QuestPanel.MarkNew();
                    }

                    NGameProcess.NField.NFunction.NUI.NMainInterface.QuestPanel.RefreshList();
                    f.World.RefreshWarp();
                }

                NGameProcess.NField.NFunction.Quest.UpdateQuestIcon(f.PC);
                NGameProcess.NField.NFunction.Quest.UpdateEventQuest();


            NGameObject.NObject.NField.Agent actor  = NGameObject.NObject.Static.Instance.Field.PC;
            Logic.NFeature.IAgent            params_ = NGameObject.NObject.Static.Instance.Field.PC.LogicAgent;

            // Invincibility follows the action's half-open window [StartTick, EndTick). With
            // StartTick 1000 and EndTick 1500, tick 1200 starts it and tick 1500 ends it. Only
            // invincibility flagged IsFromUpdater is ended here.
            if (!actor.Invincible.Active)
            {
                if ((tick >= params_.Property.Action.UnbeatableCollide.StartTick)
                    && (tick < params_.Property.Action.UnbeatableCollide.EndTick))
                    NGameProcess.NField.NFunction.Invincible.Start(actor, true, params_.Property.Action.UnbeatableCollide.Tweenkle);
            }
            else if (actor.Invincible.IsFromUpdater)
            {
                if((tick < params_.Property.Action.UnbeatableCollide.StartTick)
                    || (tick >= params_.Property.Action.UnbeatableCollide.EndTick))
                    NGameProcess.NField.NFunction.Invincible.End(actor);
            }


            NGameObject.NObject.Static.Instance.Field.Navigation.Update();
			NGameObject.NObject.Static.Instance.Field.AutoHunt.Update();
			NGameObject.NObject.Static.Instance.Field.QuestNavigation.Update();


            // With AutoQuestBot on, a step runs at most every 0.3 seconds, or every 1.0 second in
            // a "QuestField" world; at 60 frames per second that is about 18 or 60 frames. Every
            // early return here also skips the gacha, event serial and duty updates below.
            bool wantBot = Logic.Static.Entity.User.Property.Battler.Option.GetBoolean(Logic.NTable.NSubFlyweight.Option.Type.EBoolean.AutoQuestBot);
            if (wantBot)
            {
                accum += UnityEngine.Time.deltaTime;
                if (accum < 0.3f) return;


                if (NGameObject.NObject.Static.Instance.Field.World.Flyweight.Logic.Emigrater.Type.Type.Equals("QuestField"))
                    if (accum < 1.0f) return;


                accum = 0;


                // When the quest alarm shows its empty set, only the first DrawnearList entry is
                // examined, because the loop returns after one pass. An "Inventory Level" command
                // with that entry's minimum level is sent if the user's level is below it.
                if (NGameObject.NObject.Static.Instance.Field.MainInterface.Control.QuestAlarm.EmptySet.activeInHierarchy)
                {
                    foreach (Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight flyweight in NGameObject.NObject.Static.Instance.Field.Quest.DrawnearList)
                    {
                        if (Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value < flyweight.Condition.MinLevel)
                             Logic.NPerform.NGame.NDevelop.CQ_Command.Send("Inventory Level " + flyweight.Condition.MinLevel);
                        return;
                    }

                    return;
                }

                // Otherwise the list set is shown if hidden, and the navigation button's OnUp
                // handler is invoked directly.
                if (!NGameObject.NObject.Static.Instance.Field.MainInterface.Control.QuestAlarm.ListSet.activeInHierarchy)
                    NGameProcess.NField.NFunction.QuestAlarm.ShowListSet();

                NGameObject.NObject.Static.Instance.Field.MainInterface.Control.QuestAlarm.NavigationButton.Handler.OnUp();
            }

            NGameProcess.NField.NFunction.Gacha.UpdateFreeTime();
            NGameProcess.NField.NFunction.EventSerial.Update();

            NGameProcess.NField.NFunction.Duty.CaptureDailyDuty(Logic.Static.Entity.User.Property.World.Flyweight);
            NGameProcess.NField.NFunction.NUI.MainInterface.UpdateDutyAlarm();

            NGameProcess.NField.NFunction.NUI.MainInterface.UpdateEventNewMark();
        }

        /// <summary>
        /// Sends a buy request for each skill in the job's buy set whose PC level is at or below
        /// the user's level and whose index matches no root index in the skill tree. At level 30,
        /// an element needing level 25 with index 101 is skipped if any owned skill has root index
        /// 101; otherwise buying 101 is requested.
        /// </summary>
        public static void AutoSkillLearnUpdate()
        {
            // These guards return without clearing AutoSkillLearnCheck, so the pass is retried on
            // later frames.
            if (Logic.Static.Entity.Channel == null) return;
            if (NGameObject.NObject.Static.Instance.Field.PC == null) return;

            if (!NGameObject.NObject.Static.Instance.Field.PC.ActionNew.IsEnter) return;

            if (!Logic.Static.Entity.IsRun) return;

            Logic.NFeature.User user = Logic.Static.Entity.User;
            Logic.NFeature.NProperty.SkillDeck skillDeck = user.SkillDeck;

            if (!user.SkillDeck.AutoSkillLearnCheck) return;

            int level = user.Property.Player.Level.Level.Index.Value;
            Logic.NTable.NFlyweight.NCharacter.Job.Flyweight job = user.Property.Player.Job;

            bool bSkipSkillBuy = false;

            Logic.NTable.NFlyweight.NBattle.SkillSet.Flyweight flyweight = job.BuySkillSet.Flyweight;
            foreach(Logic.NTable.NFlyweight.NBattle.SkillSet.Flyweight.SkillElement element in flyweight.Skill)
            {
                // Reset for each element, so a match for one skill does not stop the next one from
                // being bought.
                bSkipSkillBuy = false;

                if (element.PCLevel.Value > level) continue;

                ushort index = element.Flyweight.Index;

                foreach (KeyValuePair<uint, Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight> pair in skillDeck.SkillTree)
                {
                    Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skillFlyweight = pair.Value;
                    if (index == skillFlyweight.rootFlyweight.Index)
                    {
                        bSkipSkillBuy = true;
                        break;
                    }
                }

                if (bSkipSkillBuy) continue;

                Logic.NPerform.NGame.NSkill.CQ_Buy.Send(index);
            }

            // Cleared after the requests go out, so each raise of the flag triggers a single pass.
            user.SkillDeck.AutoSkillLearnCheck = false;
        }

        /// <summary>
        /// The first pass notifies once in chat about each expired item and warns once about each
        /// item ending within a day. The second pass sends expired items to the server, at most
        /// once while packetSendFlag stays set.
        /// </summary>
        public static void ExpirePeriodUpdate()
        {
            NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;

            if (Field.ReconnectPopup != null) return;

            List<Logic.NFeature.NExpirePeriod.ExpirePeriod.ExpireData> sortList = Logic.NFeature.NExpirePeriod.Static.ExpirePeriod.SortList;

            if(sortList.Count <= 0) return;

            DateTime serverTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();

            // Limits the work to once per second of server time by moving lastUpdateTime one
            // second past now.
            if (serverTime < Logic.NFeature.NExpirePeriod.Static.ExpirePeriod.lastUpdateTime) return;
            Logic.NFeature.NExpirePeriod.Static.ExpirePeriod.lastUpdateTime = serverTime.AddSeconds(1);

            // Items ending before now plus one day get the warning. At 10:00, an item ending at
            // 09:00 tomorrow is warned about.
            DateTime marginTime = serverTime.AddDays(1);

            foreach (Logic.NFeature.NExpirePeriod.ExpirePeriod.ExpireData data in sortList)
            {
                // Expired items are tracked by itemNo in ExpireNotifyList, so later passes skip
                // them.
                if (serverTime > data.endTime)
                {
                    bool isNotifyTime = Logic.NFeature.NExpirePeriod.Static.ExpirePeriod.ExpireNotifyList.Contains(data.itemNo);
                    if (isNotifyTime) continue;

                    ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight languageFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("ExpirePeriod_Notify");
                    ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight messageFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("ExpirePeriod_Notify");

                    string msg = string.Format(languageFlyweight.Msg.Value, data.itemName);

                    NGameProcess.NField.NFunction.NChat.Chat.AddSystem(msg);
                    Logic.NFeature.NExpirePeriod.Static.ExpirePeriod.ExpireNotifyList.Add(data.itemNo);
                }
                else
                {
                    // Unexpired items use the separate NotifyList, so one item can get both a
                    // warning and, later, an expiry notice.
                    bool isNotifyTime = Logic.NFeature.NExpirePeriod.Static.ExpirePeriod.NotifyList.Contains(data.itemNo);
                    if (isNotifyTime) continue;

                    // The first unexpired item ending a day or more away ends the loop, and
                    // entries after it are not checked this pass; an item ending at 11:00
                    // tomorrow, seen at 10:00, ends it.
                    if (marginTime > data.endTime)
                    {
                        string comment = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ExpirePeriod_Waring_Notify");
                        ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight messageFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("ExpirePeriod_Waring_Notify");

                        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(comment, messageFlyweight.MessageType.Flyweight);
                        NGameProcess.NField.NFunction.NChat.Chat.AddSystem(comment);

                        Logic.NFeature.NExpirePeriod.Static.ExpirePeriod.NotifyList.Add(data.itemNo);
                    }
                    else break;
                }
            }

            // No send happens before server time reaches firstEndTime.
            if (Logic.NFeature.NExpirePeriod.Static.ExpirePeriod.packetSendFlag) return;
            if (serverTime < Logic.NFeature.NExpirePeriod.Static.ExpirePeriod.firstEndTime) return;

            Logic.NPerform.NGame.NOperate.QA_ExpirePeriod.ExpirePeriodData expirePeriodData = null;

            foreach (Logic.NFeature.NExpirePeriod.ExpirePeriod.ExpireData data in sortList)
            {
                if (data.endTime < serverTime)
                {
                    // Expired items in inventory or storage are reported only when expireDelete is
                    // set; expired items in any other place are always reported.
                    if (data.place == Logic.NFeature.NExpirePeriod.ExpirePeriod.Place.Inventory || data.place == Logic.NFeature.NExpirePeriod.ExpirePeriod.Place.Storage)
                    {
                        if (data.expireDelete == false) 
                            continue;
                    }

                    // The request is created lazily, so nothing is sent when no item qualifies.
                    if (expirePeriodData == null)
                        expirePeriodData = new Logic.NPerform.NGame.NOperate.QA_ExpirePeriod.ExpirePeriodData();
                                       
                    Logic.NPerform.NGame.NOperate.QA_ExpirePeriod.ExpirePeriodData.Data NotifyData = new Logic.NPerform.NGame.NOperate.QA_ExpirePeriod.ExpirePeriodData.Data();

                    NotifyData.place = (int)data.place;
                    NotifyData.itemNo = (long)data.itemNo;
                    expirePeriodData.ExpirePeriodList.Add(NotifyData);
                }
            }

            if (expirePeriodData == null) return;
            if (expirePeriodData.ExpirePeriodList.Count <= 0) return;

            Logic.NPerform.NGame.NOperate.QA_ExpirePeriod.Send(expirePeriodData);
            Logic.NFeature.NExpirePeriod.Static.ExpirePeriod.packetSendFlag = true;
        }

        /// <summary>
        /// The skill and expiry steps are separate calls, so they still run when Update_Common
        /// returns early.
        /// </summary>
        public static void Update()
        {
            Update_Common();
            AutoSkillLearnUpdate();
            ExpirePeriodUpdate();
        }

        /// <summary>
        /// Effect sounds are updated before the effects themselves.
        /// </summary>
        public static void LateUpdate()
        {
            NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;

            Field.EffectManager.UpdateSound();
            Field.EffectManager.Update();
        }
    }
}
