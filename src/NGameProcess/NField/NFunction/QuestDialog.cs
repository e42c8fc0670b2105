/*
 * Drives the quest conversation window for an agent, which is either the user or an NPC. Open
 * gathers completable and startable tasks, stores them on Field.QuestDialog and asks the UI loader
 * to create the window. LoadComplete then wires the buttons, and BuildOpen either lists the quests
 * (OpenMenuSet) or goes straight to one quest's talk (OpenTalkSet). OpenTalkSet loads the quest's
 * text asset asynchronously, LoadCompleteTextAsset parses the task's body page, and BuildTalk lays
 * out the portraits, the text and the buttons, whose handlers receive a TalkContext. State lives
 * on Field.QuestDialog plus textAssetQuest; Close releases everything and sets Field.QuestDialog
 * to null, which BuildOpen and LoadCompleteTextAsset check after steps that may have closed the
 * dialog.
 */
namespace NGameProcess.NField.NFunction
{
    public static class QuestDialog
    {
        // Quest whose text asset is currently held in Field.QuestDialog.TextAsset.
        private static ClientLogic.Table.NXml.Quest.Flyweight textAssetQuest = null;

        /// <summary>
        /// Called only from LoadComplete, once the control exists. Every button gets a fresh
        /// handler instance. The Accept, Refuse and Return handlers are shared by the talk and
        /// command layouts, and the talk confirm button starts as Close, which BuildTalk may later
        /// swap. All three sets are hidden so that BuildOpen's choice decides which one appears.
        /// </summary>
        private static void Initialize(bool needBackground)
        {
            NGameObject.NControl.QuestDialog control = NGameObject.NObject.Static.Instance.Field.QuestDialog.Control;
            control.Enable(needBackground);

            // Each close button gets its own Close handler instance.
            foreach (UIBase.NComponent.CUIButton button in control.CloseButtons)
            {
                button.Handler = new NGameProcess.NField.NHandler.NControl.NQuestDialog.Close();
            }

            control.TalkAcceptButton.Handler = new NGameProcess.NField.NHandler.NControl.NQuestDialog.SelectAccept();
            control.TalkRefuseButton.Handler = new NGameProcess.NField.NHandler.NControl.NQuestDialog.SelectRefuse();
            control.TalkNextButton.Handler = new NGameProcess.NField.NHandler.NControl.NQuestDialog.SelectNext();
            control.TalkCompleteButton.Handler = new NGameProcess.NField.NHandler.NControl.NQuestDialog.SelectComplete();
            control.TalkConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NQuestDialog.Close();
            control.TalkReturnButton.Handler = new NGameProcess.NField.NHandler.NControl.NQuestDialog.SelectReturn();
            control.CommandLeftAcceptButton.Handler = new NGameProcess.NField.NHandler.NControl.NQuestDialog.SelectAccept();
            control.CommandLeftRefuseButton.Handler = new NGameProcess.NField.NHandler.NControl.NQuestDialog.SelectRefuse();
            control.CommandRightAcceptButton.Handler = new NGameProcess.NField.NHandler.NControl.NQuestDialog.SelectAccept();
            control.CommandRightRefuseButton.Handler = new NGameProcess.NField.NHandler.NControl.NQuestDialog.SelectRefuse();
            control.CommandReturnButton.Handler = new NGameProcess.NField.NHandler.NControl.NQuestDialog.SelectReturn();
            control.MenuSet.gameObject.SetActive(false);
            control.TalkSet.gameObject.SetActive(false);
            control.CommandSet.gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns false without changing anything when a quest reward popup or a quest dialog is
        /// already present. It also returns false when the agent has no quests to offer. A true
        /// result means only that loading has started, because the window is built later in
        /// LoadComplete. An agent that is neither the user nor an NPC leaves questCount at zero and
        /// is therefore refused.
        /// </summary>
        public static bool Open(Logic.NFeature.IAgent agent, bool needBackground = true)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.QuestRewardPopup != null)
            {
                return false;
            }

            if (field.QuestDialog != null)
            {
                return false;
            }

            System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> completeList = new System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight>();
            System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight> startList = new System.Collections.Generic.List<Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight>();
            int questCount = 0;
            // Reference comparison: the user's own quest selection is used only when the agent is
            // the very User entity object.
            if ((object)agent == (object)Logic.Static.Entity.User)
            {
                // Each selector fills the two lists and returns a count. Only a zero count is
                // acted on here.
                questCount = Quest.SelectSelfQuestList(
                    completeList,
                    startList);
            }
            else if (agent is Logic.NFeature.NAgent.NPC)
            {
                Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight npcDummyFlyweight = agent.Property.Dummy.Flyweight;
                questCount = Quest.SelectNpcQuestList(
                    npcDummyFlyweight,
                    completeList,
                    startList);
            }

            if (questCount == 0)
            {
                Close();
                return false;
            }

            // Field.QuestDialog is assigned before the loader calls back, which the assert in
            // LoadComplete depends on. The owner, lists and background flag set below are what
            // LoadComplete and BuildOpen read later.
            field.QuestDialog = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.QuestDialog>.Load(
                LoadComplete);
            field.QuestDialog.OwnerAgent = agent;
            field.QuestDialog.StartList = startList;
            field.QuestDialog.CompleteList = completeList;
            field.QuestDialog.NeedBackground = needBackground;

            // Called once the dialog is registered on the field. Close makes the matching call
            // after unregistering it.
            QuestAlarm.RefreshPassive();

            // Any running quest navigation is stopped while the dialog is up.
            field.QuestNavigation.Stop(false);

            return true;
        }

        /// <summary>
        /// Loader callback. The assert checks that the loaded control belongs to the dialog
        /// currently registered on the field. If BuildOpen fails, whether from an empty task list
        /// or because OpenTalkSet already closed the dialog, Close runs. A second Close returns at
        /// its null check, so nothing is released twice.
        /// </summary>
        private static void LoadComplete(NGameObject.NObject.NField.NControl.QuestDialog objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert((object)objectControl == (object)field.QuestDialog);

            Initialize(field.QuestDialog.NeedBackground);

            bool success = BuildOpen(field.QuestDialog.OwnerAgent);
            if (!success)
            {
                Close();
            }
        }

        /// <summary>
        /// Chooses the first page. With exactly one task in total, counted before any tutorial
        /// filtering, it skips the menu and opens that task's talk; otherwise it shows the quest
        /// menu. Example: 1 completable and 0 startable opens the completable task directly, while
        /// 2 completable and 1 startable shows the menu.
        /// </summary>
        private static bool BuildOpen(Logic.NFeature.IAgent agent)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            field.QuestDialog.OwnerAgent = agent;

            // Cleared so no task from a previous build stays selected; OpenTalkSet sets it again.
            field.QuestDialog.SelectedTask = null;

            int questTotalCount = field.QuestDialog.StartList.Count
                                + field.QuestDialog.CompleteList.Count;
            if (questTotalCount == 0)
            {
                return false;
            }
            else if (questTotalCount == 1)
            {
                // Not null here, because the two lists hold exactly one task between them.
                Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight firstTaskFlyweight = GetFirstTask();
                OpenTalkSet(firstTaskFlyweight);
            }
            else
            {
                OpenMenuSet(agent);
            }

            // OpenTalkSet calls Close when the quest has no client data, which nulls
            // Field.QuestDialog. The font must not be set on a control that has been released.
            if (field.QuestDialog == null)
            {
                return false;
            }

            NGameProcess.NField.NHandler.NControl.Common.SetFont(field.QuestDialog.Control);
            return true;
        }

        /// <summary>
        /// Does nothing when there is no field or no dialog. Otherwise it releases, in order, the
        /// text asset, the task lists, every cached NPC portrait, the player portrait and the
        /// player head clone. It then unloads the UI and clears Field.QuestDialog, and only after
        /// that resets the quest balloons and refreshes the passive alarm.
        /// </summary>
        public static void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (field == null)
            {
                return;
            }

            if (field.QuestDialog == null)
            {
                return;
            }

            if (field.QuestDialog.TextAsset != null)
            {
                NBase.NProcess.NPerform.Resource.Unload(field.QuestDialog.TextAsset);
                field.QuestDialog.TextAsset = null;
            }

            // The lists are cleared in place; they are the list objects that Open created.
            field.QuestDialog.StartList.Clear();
            field.QuestDialog.CompleteList.Clear();

            foreach (System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight, NGameObject.NObject.Creature> npc_creature in field.QuestDialog.NpcPortraitCreatureTree)
            {
                UnityEngine.Object.Destroy(npc_creature.Value.GameObject);
            }

            // Destroying the game objects leaves their entries in the tree, so the tree is cleared
            // afterwards to drop the destroyed creatures.
            field.QuestDialog.NpcPortraitCreatureTree.Clear();

            if (field.QuestDialog.PlayerPortraitCreature != null)
            {
                UnityEngine.Object.Destroy(field.QuestDialog.PlayerPortraitCreature.GameObject);
                field.QuestDialog.PlayerPortraitCreature = null;
            }

            if (field.QuestDialog.PlayerCloneOnNPCCreature != null)
            {
                UnityEngine.Object.Destroy(field.QuestDialog.PlayerCloneOnNPCCreature.GameObject);
                field.QuestDialog.PlayerCloneOnNPCCreature = null;
            }

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.QuestDialog>.Unload(field.QuestDialog);
            field.QuestDialog = null;

            if (field.PC.QuestBalloon != null)
            {
                field.PC.QuestBalloon.ResetEnableTick();
            }

            // Balloon ticks are reset for the player character above and for the field object of
            // each registered agent.
            foreach (System.Collections.Generic.KeyValuePair<uint, Logic.NFeature.IAgent> element in Logic.NFeature.NAgent.Static.Container)
            {
                NGameObject.NObject.NField.Agent agent = element.Value.Pair as NGameObject.NObject.NField.Agent;
                if (agent.QuestBalloon != null)
                {
                    agent.QuestBalloon.ResetEnableTick();
                }
            }

            QuestAlarm.RefreshPassive();
        }

        /// <summary>
        /// Returns the first completable task if there is one, else the first startable task, else
        /// null; each loop returns on its first element. BuildOpen calls it only when the two lists
        /// hold exactly one task in total.
        /// </summary>
        private static Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight GetFirstTask()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            foreach (Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight element in field.QuestDialog.CompleteList)
            {
                return element;
            }

            foreach (Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight element in field.QuestDialog.StartList)
            {
                return element;
            }

            return null;
        }

        /// <summary>
        /// Shows the user's character at attachPoint and reuses one PlayerPortraitCreature across
        /// pages. All NPC portraits are hidden first. A reused creature is re-parented, moved to
        /// the attach point's origin and turned by direction; a new one comes from
        /// Common.AttachUserOnUI. The name label gets the user's character name, and grayFx applies
        /// the gray effect.
        /// </summary>
        private static void AttachPlayerPortrait(UnityEngine.GameObject attachPoint, UIBase.NComponent.CUIText nameText, bool direction, bool grayFx = false)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            foreach (System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight, NGameObject.NObject.Creature> npc_creature in field.QuestDialog.NpcPortraitCreatureTree)
            {
                npc_creature.Value.GameObject.SetActive(false);
            }

            bool isDynamicAttach = false;
            if (field.QuestDialog.PlayerPortraitCreature != null)
            {
                isDynamicAttach = true;
                field.QuestDialog.PlayerPortraitCreature.GameObject.SetActive(true);
                field.QuestDialog.PlayerPortraitCreature.GameObject.transform.parent = attachPoint.transform;
                field.QuestDialog.PlayerPortraitCreature.GameObject.transform.localPosition = UnityEngine.Vector3.zero;
                NGameObject.NObject.NCreature.Actor.UICharacter characterActor = field.QuestDialog.PlayerPortraitCreature.Actor as NGameObject.NObject.NCreature.Actor.UICharacter;
                characterActor.Direction = direction;
            }
            else
            {
                field.QuestDialog.PlayerPortraitCreature = Common.AttachUserOnUI(
                    (Logic.NFeature.IAgent)Logic.Static.Entity.User,
                    direction,
                    attachPoint,
                    attachPoint);
            }

            // Only a reused creature has its render-queue observers re-bound to the UIWidget on
            // the new attach point, because it has just been re-parented there.
            if (isDynamicAttach == true)
            {
                UIBase.NUtility.RenderQueueObserver[] children = field.QuestDialog.PlayerPortraitCreature.GameObject.GetComponentsInChildren<UIBase.NUtility.RenderQueueObserver>(true);
                foreach (UIBase.NUtility.RenderQueueObserver child in children)
                {
                    UIWidget widget = attachPoint.GetComponent<UIWidget>();
                    child.Observe(widget, UIBase.NUtility.RenderQueueObserver.EPostfix.World);
                }
            }

            nameText.SetText(Logic.Static.Entity.User.Property.Player.CharName);

            if (grayFx == true)
            {
                Common.SetCreatureGrayFx(field.QuestDialog.Control, field.QuestDialog.PlayerPortraitCreature);
            }
        }

        /// <summary>
        /// Shows the NPC for dummyFlyweight at attachPoint and keeps one creature per dummy in
        /// NpcPortraitCreatureTree, so later pages with the same speaker reuse it. The player
        /// portrait and every other cached NPC are hidden, which leaves only this NPC visible. The
        /// name comes from the language message of the client dummy data.
        /// </summary>
        private static void AttachNpcPortrait(UnityEngine.GameObject attachPoint, UIBase.NComponent.CUIText nameText, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight, bool direction, bool grayFx = false)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if (field.QuestDialog.PlayerPortraitCreature != null)
            {
                field.QuestDialog.PlayerPortraitCreature.GameObject.SetActive(false);
            }

            foreach (System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight, NGameObject.NObject.Creature> npc_creature in field.QuestDialog.NpcPortraitCreatureTree)
            {
                if (npc_creature.Key != dummyFlyweight)
                {
                    npc_creature.Value.GameObject.SetActive(false);
                }
            }

            // The client-side dummy data paired with the binary flyweight supplies the UI scale
            // and the name message.
            ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight xmlDummyFlyweight = dummyFlyweight.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;

            NGameObject.NObject.Creature creature = null;
            bool isDynamicAttach = false;
            if (field.QuestDialog.NpcPortraitCreatureTree.TryGetValue(dummyFlyweight, out creature))
            {
                isDynamicAttach = true;
                creature.GameObject.SetActive(true);
                creature.GameObject.transform.parent = attachPoint.transform;
                creature.GameObject.transform.localPosition = UnityEngine.Vector3.zero;
                NGameObject.NObject.NCreature.Actor.UIDummy dummyActor = creature.Actor as NGameObject.NObject.NCreature.Actor.UIDummy;
                dummyActor.Direction = direction;
            }
            else
            {
                // The percent becomes a factor: a QuestUIScalePercent of 80 gives 0.8 for x and y.
                // The two-argument Vector3 leaves z at 0.
                float scalePercent = (float)xmlDummyFlyweight.QuestUIScalePercent / 100f;
                creature = Common.AttachNpcOnUI(
                    xmlDummyFlyweight,
                    direction,
                    attachPoint,
                    attachPoint,
                    new UnityEngine.Vector3(scalePercent, scalePercent));

                // Cached under the binary dummy flyweight so that later pages reuse it and Close
                // destroys it.
                field.QuestDialog.NpcPortraitCreatureTree.Add(dummyFlyweight, creature);
            }

            // These flags are set on both new and reused creatures.
            creature.CheckNPCUpdate = true;
            creature.NodeChanged = true;

            if (isDynamicAttach == true)
            {
                UIBase.NUtility.RenderQueueObserver[] children = creature.GameObject.GetComponentsInChildren<UIBase.NUtility.RenderQueueObserver>(true);
                foreach (UIBase.NUtility.RenderQueueObserver child in children)
                {
                    UIWidget widget = attachPoint.GetComponent<UIWidget>();
                    child.Observe(widget, UIBase.NUtility.RenderQueueObserver.EPostfix.World);
                }
            }

            string nameString = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(xmlDummyFlyweight.Language);
            nameText.SetText(nameString);

            if (grayFx == true)
            {
                Common.SetCreatureGrayFx(field.QuestDialog.Control, creature);
            }
        }

        /// <summary>
        /// Shows the quest list page. Only MenuSet is active, and the agent's portrait sits at the
        /// menu attach point facing direction true. The list is rebuilt from scratch: completable
        /// tasks come before startable ones, each marked with the matching icon, and tutorial
        /// quests are left out. Each row's SelectQuest handler receives its task through
        /// SetReturnKey.
        /// </summary>
        private static void OpenMenuSet(Logic.NFeature.IAgent agent)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.QuestDialog control = field.QuestDialog.Control;

            control.TalkSet.SetActive(false);
            control.CommandSet.SetActive(false);
            control.MenuSet.SetActive(true);

            // Removes rows from any earlier build before new rows are added.
            control.MenuQuestList.RemoveAll();

            if ((object)agent == (object)Logic.Static.Entity.User)
            {
                AttachPlayerPortrait(control.MenuAttachPoint,
                                     control.MenuNameText,
                                     true,
                                     false);
            }
            else if (agent is Logic.NFeature.NAgent.NPC)
            {
                AttachNpcPortrait(control.MenuAttachPoint,
                                  control.MenuNameText,
                                  agent.Property.Dummy.Flyweight,
                                  true,
                                  false);
            }

            foreach (Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight taskFlyweight in field.QuestDialog.CompleteList)
            {
                if (taskFlyweight.Quest.Sort == Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight.ESort.Tutorial)
                {
                    continue;
                }

                // Rows are added through the list and cast to QuestDialogItem to reach the icons,
                // title and button.
                NGameObject.NControl.NQuestDialog.QuestDialogItem item = control.MenuQuestList.Add(new UIBase.NComponent.NList.ListItem(), true) as NGameObject.NControl.NQuestDialog.QuestDialogItem;
                item.TaskFlyweight = taskFlyweight;
                item.StartIcon.SetActive(false);
                item.CompleteIcon.SetActive(true);
                item.SelectButton.Handler = new NGameProcess.NField.NHandler.NControl.NQuestDialog.SelectQuest();
                item.SelectButton.SetReturnKey(taskFlyweight);

                // The title is set only when the quest has client data; otherwise the row keeps
                // its initial text.
                ClientLogic.Table.NXml.Quest.Flyweight quest = taskFlyweight.Quest.pair as ClientLogic.Table.NXml.Quest.Flyweight;
                if (quest != null)
                {
                    item.TitleText.SetText(quest.Title);
                }
            }

            foreach (Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight taskFlyweight in field.QuestDialog.StartList)
            {
                if (taskFlyweight.Quest.Sort == Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight.ESort.Tutorial)
                {
                    continue;
                }

                NGameObject.NControl.NQuestDialog.QuestDialogItem item = control.MenuQuestList.Add(new UIBase.NComponent.NList.ListItem(), true) as NGameObject.NControl.NQuestDialog.QuestDialogItem;
                item.TaskFlyweight = taskFlyweight;
                item.StartIcon.SetActive(true);
                item.CompleteIcon.SetActive(false);
                item.SelectButton.Handler = new NGameProcess.NField.NHandler.NControl.NQuestDialog.SelectQuest();
                item.SelectButton.SetReturnKey(taskFlyweight);

                ClientLogic.Table.NXml.Quest.Flyweight quest = taskFlyweight.Quest.pair as ClientLogic.Table.NXml.Quest.Flyweight;
                if (quest != null)
                {
                    item.TitleText.SetText(quest.Title);
                }
            }
        }

        /// <summary>
        /// Shows the talk page for a quest. The quest's text asset is loaded once per quest and
        /// reused for later pages. If the quest has no client data, the whole dialog is closed.
        /// </summary>
        public static void OpenTalkSet(Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight taskFlyweight)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.QuestDialog control = field.QuestDialog.Control;
            control.MenuSet.SetActive(false);

            // Recorded before loading, because LoadCompleteTextAsset reads the task from here and
            // not from a parameter.
            field.QuestDialog.SelectedTask = taskFlyweight;

            ClientLogic.Table.NXml.Quest.Flyweight questFlyweight = taskFlyweight.Quest.pair as ClientLogic.Table.NXml.Quest.Flyweight;
            if (questFlyweight == null)
            {
                Close();
                return;
            }

            // An asset held for a different quest is released. An asset held for this same quest
            // falls through to the synchronous path below. Example: successive talks of quest A
            // reuse A's asset, while switching to quest B unloads A's asset and loads B's.
            if (field.QuestDialog.TextAsset != null && (object)textAssetQuest != (object)questFlyweight)
            {
                NBase.NProcess.NPerform.Resource.Unload(field.QuestDialog.TextAsset);
                field.QuestDialog.TextAsset = null;
            }

            if (field.QuestDialog.TextAsset == null)
            {
                string path = string.Empty;
                NBase.NObject.Package package = NGameObject.NObject.NStatic.Static.Instance.Language.Package;
                // There are two path layouts. Without remote resources and with the branch define
                // off, the file sits under Language/<language>/ and is searched in the package
                // found for an empty name. Otherwise the asset path is flattened and lowercased,
                // so Quest/Q1 becomes quest.q1, and the current language package is used.
                if (NBase.NObject.Static.Instance.RemoteResource == false
                 && Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._EXTERN_TABLE_2017_06] == false)
                {
                    // Language가 Table에서 빠지기 전에는 SearchPackage에서 Language를 찾게 해준다.
                    string textLanguage = UnityEngine.PlayerPrefs.GetString("Language");
                    // An unset or empty PlayerPrefs value falls back to the configured default
                    // language.
                    if (string.IsNullOrEmpty(textLanguage) == true)
                    {
                        textLanguage = ClientLogic.NXml.Config.DefaultLanguage;
                    }

                    path = "Language/" + textLanguage + "/" + questFlyweight.AssetFlyweight.Path;
                    package = NBase.NProcess.NPerform.Package.Search(string.Empty);
                }
                else
                {
                    path = questFlyweight.AssetFlyweight.Path;
                    path=path.Replace("/",".").ToLower();
                }

                // Set before the load is issued, so textAssetQuest names the quest being loaded
                // even while the asset is still pending.
                textAssetQuest = questFlyweight;
                NBase.NProcess.NPerform.Resource.AsyncLoadTextAsset(
                    path,
                    package,
                    null,
                    LoadCompleteTextAsset);
            }
            else
            {
                // When the asset is already held, the completion runs immediately instead of
                // through the loader.
                LoadCompleteTextAsset(field.QuestDialog.TextAsset);
            }
        }

        /// <summary>
        /// Shared completion for fresh and cached loads. If the dialog was closed while the load
        /// was pending, the resource is released at once and nothing is built. Otherwise the text
        /// is parsed for the selected task. A missing task or body closes the dialog; otherwise the
        /// body page is drawn.
        /// </summary>
        private static void LoadCompleteTextAsset(NBase.NObject.Resource.TextAsset resource)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (field == null || field.QuestDialog == null)
            {
                NBase.NProcess.NPerform.Resource.Unload(resource);
                return;
            }

            // Kept on the dialog so that Close unloads it and OpenTalkSet can reuse it.
            field.QuestDialog.TextAsset = resource;

            Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight taskFlyweight = field.QuestDialog.SelectedTask;
            // The quest index and sub-index of the task pick its entry out of the quest's text.
            ClientLogic.Table.NXml.Quest.Task xmlTask = ClientLogic.Table.NXml.Quest.Task.Build(taskFlyweight.Quest.QuestIndex, taskFlyweight.SubIndex, resource.Value.text);
            if (xmlTask == null || xmlTask.Body == null)
            {
                Close();
                return;
            }

            BuildTalk(taskFlyweight, xmlTask.Body);
        }

        /// <summary>
        /// Lays out one page. A page with selections uses the command layout, which has only accept
        /// and refuse buttons. Any other page uses the talk layout, with next, accept, refuse,
        /// confirm and complete buttons. The page's direction picks the left half (true) or the
        /// right half (false). Because it takes the page as a parameter, it can draw any page of
        /// the task, not only the body.
        /// </summary>
        public static void BuildTalk(Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight taskFlyweight, ClientLogic.Table.NXml.Quest.Task.Page xmlPage)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.QuestDialog control = field.QuestDialog.Control;

            ClientLogic.Table.NXml.Quest.Flyweight questFlyweight = taskFlyweight.Quest.pair as ClientLogic.Table.NXml.Quest.Flyweight;

            UnityEngine.GameObject attachPoint = null;
            UIBase.NComponent.CUITextDouble titleText = null;
            UIBase.NComponent.CUIText speakerNameText = null;
            UIBase.NComponent.CUIText speakerBodyText = null;
            UIBase.NComponent.CUIText popupTitleText = null;

            UIBase.NComponent.CUIButton nextButton = null;
            UIBase.NComponent.CUIButton acceptButton = null;
            UIBase.NComponent.CUIButton refuseButton = null;
            UIBase.NComponent.CUIButton confirmButton = null;
            UIBase.NComponent.CUIButton completeButton = null;

            UIBase.NComponent.CUISprite acceptIcon = null;
            UIBase.NComponent.CUISprite refuseIcon = null;

            UIBase.NComponent.CUIText acceptText = null;
            UIBase.NComponent.CUIText refuseText = null;

            // In the command branch, nextButton, confirmButton and completeButton stay null, which
            // is why they are null-checked before they are disabled below.
            if (0 < xmlPage.SelectList.Count)
            {
                control.TalkSet.SetActive(false);
                control.CommandSet.SetActive(true);

                if (xmlPage.direction == true)
                {
                    control.CommandLeftSet.SetActive(true);
                    control.CommandRightSet.SetActive(false);

                    attachPoint = control.CommandLeftAttachPoint;
                    speakerNameText = control.CommandLeftNameText;
                    speakerBodyText = control.CommandLeftBodyText;

                    acceptButton = control.CommandLeftAcceptButton;
                    refuseButton = control.CommandLeftRefuseButton;

                    acceptIcon = control.CommandLeftAcceptIcon;
                    refuseIcon = control.CommandLeftRefuseIcon;

                    acceptText = control.CommandLeftAcceptText;
                    refuseText = control.CommandLeftRefuseText;
                }
                else
                {
                    control.CommandLeftSet.SetActive(false);
                    control.CommandRightSet.SetActive(true);

                    attachPoint = control.CommandRightAttachPoint;
                    speakerNameText = control.CommandRightNameText;
                    speakerBodyText = control.CommandRightBodyText;

                    acceptButton = control.CommandRightAcceptButton;
                    refuseButton = control.CommandRightRefuseButton;

                    acceptIcon = control.CommandRightAcceptIcon;
                    refuseIcon = control.CommandRightRefuseIcon;

                    acceptText = control.CommandRightAcceptText;
                    refuseText = control.CommandRightRefuseText;
                }

                popupTitleText = control.CommandTitleText;
                titleText = control.CommandTitle;
            }
            else
            {
                control.TalkSet.SetActive(true);
                control.CommandSet.SetActive(false);

                if (xmlPage.direction == true)
                {
                    control.TalkLeftSet.SetActive(true);
                    control.TalkRightSet.SetActive(false);

                    attachPoint = control.TalkLeftAttachPoint;
                    speakerNameText = control.TalkLeftNameText;
                    speakerBodyText = control.TalkLeftBodyText;
                }
                else
                {
                    control.TalkLeftSet.SetActive(false);
                    control.TalkRightSet.SetActive(true);

                    attachPoint = control.TalkRightAttachPoint;
                    speakerNameText = control.TalkRightNameText;
                    speakerBodyText = control.TalkRightBodyText;
                }

                popupTitleText = control.TalkTitleText;
                titleText = control.TalkTitle;

                acceptButton = control.TalkAcceptButton;
                refuseButton = control.TalkRefuseButton;

                nextButton = control.TalkNextButton;

                confirmButton = control.TalkConfirmButton;
                completeButton = control.TalkCompleteButton;
            }

            titleText.SetText(questFlyweight.Title);
            // The page text passes through the tag converter for this task before it is displayed.
            string withoutPassiveMemoBody = NGameProcess.NField.NFunction.NTag.Static.Instance.ConvertWithoutPassiveMemo(taskFlyweight, xmlPage.Text);

            // Color tag put in front of the body text and the selection texts.
            const string textColor = "[777777]";
            speakerBodyText.SetText(textColor + withoutPassiveMemoBody, false);

            // The speaker "player" shows the user. Otherwise the NPC is the one named by the
            // speaker code when a code is given, else the task's active dummy. If no NPC results,
            // the user is shown when the active strategy's CanSelf allows it; otherwise the name
            // label is blanked and no portrait is attached.
            if (xmlPage.Speaker == "player")
            {
                AttachPlayerPortrait(attachPoint,
                                     speakerNameText,
                                     xmlPage.direction,
                                     xmlPage.grayfx);
            }
            else
            {
                // The active type is cast through object. A type that does not implement IStrategy
                // gives null, which the fallback below treats like a failed CanSelf.
                NGameProcess.NField.NFunction.NStrategy.NQuest.NActive.IStrategy activeStrategy = (object)taskFlyweight.Active.Type as NGameProcess.NField.NFunction.NStrategy.NQuest.NActive.IStrategy;

                Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight npcDummyFlyweight = taskFlyweight.Active.DummyCode;
                if (string.IsNullOrEmpty(xmlPage.Speaker) == false)
                {
                    // A non-empty speaker replaces the task's active dummy, even when this lookup
                    // gives null.
                    npcDummyFlyweight = Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance.BinaryContainer.SearchCode(xmlPage.Speaker);
                }

                if (npcDummyFlyweight != null)
                {
                    AttachNpcPortrait(attachPoint,
                                      speakerNameText,
                                      npcDummyFlyweight,
                                      xmlPage.direction,
                                      xmlPage.grayfx);
                }
                else
                {
                    // Quest 에서 NPC를 Old Spring으로 사용하면 여기로 들어온다.
                    if (activeStrategy != null && activeStrategy.CanSelf(taskFlyweight) == true)
                    {
                        AttachPlayerPortrait(attachPoint,
                                             speakerNameText,
                                             xmlPage.direction,
                                             xmlPage.grayfx);
                    }
                    else
                    {
                        speakerNameText.SetText(string.Empty);
                    }
                }
            }

            // Cast to UnityEngine.Object so that Unity's equality decides null. Every button is
            // disabled first, and the branches below enable only what this page needs.
            if (null != (UnityEngine.Object)nextButton)
            {
                nextButton.Disable();
            }

            if (null != (UnityEngine.Object)confirmButton)
            {
                confirmButton.Disable();
                // Reset to Close on every page, because the View branch below may replace it with
                // the complete handler.
                confirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NQuestDialog.Close();
            }

            if (null != (UnityEngine.Object)completeButton)
            {
                completeButton.Disable();
            }

            acceptButton.Disable();
            refuseButton.Disable();

            // Buttons are enabled by priority: selections first, else a Next page, else a View
            // page, else a plain confirm. The last three run only in the talk layout, since
            // selections force the command layout, so their buttons are not null there.
            if (0 < xmlPage.SelectList.Count)
            {
                // Each Request or Refuse selection enables its button with an optional icon, its
                // text and a TalkContext. Other targets are ignored, and a later selection of the
                // same target overwrites the earlier one's icon, text and context.
                foreach (ClientLogic.Table.NXml.Quest.Task.Page.Select select in xmlPage.SelectList)
                {
                    if (select.Target == ClientLogic.Table.NXml.Quest.Task.Page.Select.ETarget.Request)
                    {
                        acceptButton.Enable();
                        if (string.IsNullOrEmpty(select.Icon) == false)
                        {
                            acceptIcon.SetSprite(select.Icon);
                        }

                        TalkContext context = new TalkContext(field.QuestDialog.OwnerAgent, taskFlyweight, xmlPage);
                        acceptButton.SetReturnKey(context);

                        acceptText.SetText(textColor + select.Text);
                    }
                    else if (select.Target == ClientLogic.Table.NXml.Quest.Task.Page.Select.ETarget.Refuse)
                    {
                        refuseButton.Enable();
                        if (string.IsNullOrEmpty(select.Icon) == false)
                        {
                            refuseIcon.SetSprite(select.Icon);
                        }

                        TalkContext context = new TalkContext(field.QuestDialog.OwnerAgent, taskFlyweight, xmlPage);
                        refuseButton.SetReturnKey(context);

                        refuseText.SetText(textColor + select.Text);
                    }
                }
            }
            else if (xmlPage.Next != null)
            {
                nextButton.Enable();

                TalkContext context = new TalkContext(field.QuestDialog.OwnerAgent, taskFlyweight, xmlPage);
                nextButton.SetReturnKey(context);
            }
            else if (xmlPage.Type == ClientLogic.Table.NXml.Quest.Task.Page.EType.View)
            {
                // If the quest is already in the user's task tree, a task with a next task gives
                // the confirm button the complete handler, and a task without one shows the
                // complete button itself. If the quest is not in the tree, the page offers
                // acceptance. In both cases refuse appears only when the task defines Refuse.
                if (Logic.Static.Entity.User.Property.Quest.TaskTree.ContainsKey(taskFlyweight.Quest.QuestIndex))
                {
                    if (taskFlyweight.NextTask != null)
                    {
                        confirmButton.Enable();
                        // Copies the SelectComplete handler that Initialize gave the complete
                        // button, so confirm on this page completes the task instead of closing.
                        confirmButton.Handler = completeButton.Handler;

                        TalkContext context = new TalkContext(field.QuestDialog.OwnerAgent, taskFlyweight, xmlPage);
                        confirmButton.SetReturnKey(context);
                    }
                    else
                    {
                        completeButton.Enable();

                        TalkContext context = new TalkContext(field.QuestDialog.OwnerAgent, taskFlyweight, xmlPage);
                        completeButton.SetReturnKey(context);
                    }

                    if (xmlPage.Task.Refuse != null)
                    {
                        refuseButton.Enable();

                        TalkContext context = new TalkContext(field.QuestDialog.OwnerAgent, taskFlyweight, xmlPage);
                        refuseButton.SetReturnKey(context);
                    }
                }
                else
                {
                    acceptButton.Enable();

                    TalkContext context = new TalkContext(field.QuestDialog.OwnerAgent, taskFlyweight, xmlPage);
                    acceptButton.SetReturnKey(context);

                    if (xmlPage.Task.Refuse != null)
                    {
                        refuseButton.Enable();

                        TalkContext refuseContext = new TalkContext(field.QuestDialog.OwnerAgent, taskFlyweight, xmlPage);
                        refuseButton.SetReturnKey(refuseContext);
                    }
                }
            }
            else
            {
                // Plain page with nothing to choose: confirm keeps the Close handler it was given
                // above.
                confirmButton.Enable();
            }
        }

        /// <summary>
        /// Puts a clone of the user's character onto creature and reuses PlayerCloneOnNPCCreature
        /// once it exists. A reused clone is only shown again and re-parented at the creature's
        /// origin. A new clone faces the creature's direction. If the creature has no child named
        /// HC, the method returns true right after creating the clone. Otherwise the clone is
        /// scaled like the creature, every equipment node outside the head is cleared, and its
        /// render-queue observers follow the creature's UIWidget. In every other case it returns
        /// false.
        /// </summary>
        public static bool AddCharacterHead(NGameObject.NObject.Creature creature)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if (field.QuestDialog.PlayerCloneOnNPCCreature != null)
            {
                field.QuestDialog.PlayerCloneOnNPCCreature.GameObject.SetActive(true);
                field.QuestDialog.PlayerCloneOnNPCCreature.GameObject.transform.parent = creature.GameObject.transform;
                field.QuestDialog.PlayerCloneOnNPCCreature.GameObject.transform.localPosition = UnityEngine.Vector3.zero;
            }
            else
            {
                field.QuestDialog.PlayerCloneOnNPCCreature = Common.AttachUserOnUI(
                    (Logic.NFeature.IAgent)Logic.Static.Entity.User,
                    creature.Actor.Direction,
                    creature.GameObject,
                    creature.GameObject);

                UnityEngine.Transform[] transforms = creature.GameObject.GetComponentsInChildren<UnityEngine.Transform>();
                UnityEngine.GameObject headCloneAttachPoint = null;

                // All descendants are scanned, the creature itself included. When several are
                // named HC, the last one found is used.
                foreach (UnityEngine.Transform child in transforms)
                {
                    if (child.gameObject.name.Equals("HC"))
                    {
                        headCloneAttachPoint = child.gameObject;
                    }
                }

                UnityEngine.Vector3 headCloneAttachPointPosition = UnityEngine.Vector3.zero;
                if (headCloneAttachPoint == null)
                {
                    return true;
                }

                headCloneAttachPointPosition = headCloneAttachPoint.transform.localPosition;

                // x and y follow the creature's own scale, and z is fixed at 1.
                field.QuestDialog.PlayerCloneOnNPCCreature.GameObject.transform.localScale = new UnityEngine.Vector3(creature.GameObject.transform.localScale.x, creature.GameObject.transform.localScale.y, 1f);
                foreach (System.Collections.Generic.KeyValuePair<string, ClientLogic.NXml.NCharacter.CharacterSetting.Node> pair in ClientLogic.NXml.XmlData.CharacterSetting.NodeTree)
                {
                    // character equipment 중 HeadClone Equipment 에만 정보 채우기
                    if ((object)pair.Value.Parent == (object)ClientLogic.NXml.XmlData.CharacterSetting.Head)
                    {
                        continue;
                    }

                    field.QuestDialog.PlayerCloneOnNPCCreature.ClearResource(pair.Value);
                }

                UIBase.NUtility.RenderQueueObserver[] children = field.QuestDialog.PlayerCloneOnNPCCreature.GameObject.GetComponentsInChildren<UIBase.NUtility.RenderQueueObserver>(true);
                foreach (UIBase.NUtility.RenderQueueObserver child in children)
                {
                    UIWidget widget = creature.GameObject.GetComponent<UIWidget>();
                    // The UI postfix is used here, where the portrait methods use World.
                    child.Observe(widget, UIBase.NUtility.RenderQueueObserver.EPostfix.UI);
                }
            }

            return false;
        }

        /// <summary>
        /// Holds the agent, task and page for one button. BuildTalk creates a fresh instance for
        /// each button it enables and hands it over through SetReturnKey.
        /// </summary>
        public class TalkContext
        {
            public Logic.NFeature.IAgent OwnerAgent = null;
            public Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight TaskFlyweight = null;
            public ClientLogic.Table.NXml.Quest.Task.Page CurrentPage = null;

            public TalkContext(Logic.NFeature.IAgent ownerAgent, Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight taskFlyweight, ClientLogic.Table.NXml.Quest.Task.Page currentPage)
            {
                OwnerAgent = ownerAgent;
                TaskFlyweight = taskFlyweight;
                CurrentPage = currentPage;
            }
        }
    }
}
