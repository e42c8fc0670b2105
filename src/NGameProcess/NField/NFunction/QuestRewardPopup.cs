/*
 * Shows a popup listing a quest task's rewards (experience, money and items), loading the popup UI
 * on demand. Open takes one of three paths: it builds at once if the popup is already bound,
 * stores the task if a load is still running, or checks the reward count and starts a load. The
 * load callback runs Initialize and then BuildPopup with the task stored on
 * field.QuestRewardPopup.RewardTask. State is shared through that field object and its Control.
 * BuildPopup clears old rows, activates one reward set chosen by the entry count and fills it row
 * by row; Close clears and unloads.
 */
namespace NGameProcess.NField.NFunction
{
    public static class QuestRewardPopup
    {
        /// <summary>
        /// Open accepts a slot index below this value before loading, so at most six entries;
        /// BuildPopup checks against the bound RewardSet length instead.
        /// </summary>
        static private int MaxSetCount = 6;

        /// <summary>
        /// Runs from the load callbacks before BuildPopup and needs Control already bound; it calls
        /// Enable(false) on the control and attaches the Confirm handler to its confirm button.
        /// </summary>
        static private void Initialize()
        {
            var control = NGameObject.NObject.Static.Instance.Field.QuestRewardPopup.Control;

            control.Enable(false);
            control.ConfirmButton.Handler = new NHandler.NControl.NQuestRewardPopup.Confirm();
        }
        static public void Open(Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight taskFlyweight)
        {
            var field = NGameObject.NObject.Static.Instance.Field;

            //! 가지고 있는데 바인딩이 없으면 아직 로드 전이다 잠시만 기다려라
            if (null != field.QuestRewardPopup)
            {
                // A popup object with no Control means a load is in progress, so the task is only
                // stored; a second Open before completion overwrites it, and the load callback
                // builds from the latest task.
                if (null == field.QuestRewardPopup.Control)
                {
                    field.QuestRewardPopup.RewardTask = taskFlyweight; //! 로드가 끝나면 바인딩 할것
                    return;
                }
                // An already bound popup is rebuilt in place, skipping the IsEnable and
                // MaxSetCount checks below; BuildPopup does its own range check and shows nothing
                // new if it fails.
                BuildPopup(taskFlyweight);
                return;
            }

            //! 보상이 없으면 보지 말자
            if (taskFlyweight.Reward.IsEnable == false)
                return;

            //! 그룹에 포함할것인지 확인한다
            var totalExp = 0;
            // These totals mirror the ones in BuildPopup, so a load is started only for a task
            // whose entry count fits a layout slot.
            var totalMoney = 0;
            var itemCount = 0;
            if (null != taskFlyweight.Reward.CommonFlyweight)
            {
                totalMoney += taskFlyweight.Reward.CommonFlyweight.Reward.Money.Value;
                totalExp += taskFlyweight.Reward.CommonFlyweight.Reward.Experience.Value;
                itemCount += taskFlyweight.Reward.CommonFlyweight.Reward.ItemElements.Count;
            }

            Logic.NTable.NFlyweight.NQuest.Reward.Flyweight reward = null;
            // The class reward is looked up by the player's job class; when no entry exists only
            // the common reward counts.
            if (true == taskFlyweight.Reward.ClassTree.TryGetValue(Logic.Static.Entity.User.Property.Player.Job.Class, out reward))
            {
                totalMoney += reward.Reward.Money.Value;
                totalExp += reward.Reward.Experience.Value;
                itemCount += reward.Reward.ItemElements.Count;
            }

            // The slot index is the entry count minus one: for example two items plus experience
            // plus money give 4 entries and index 3, while no entries give -1, which is rejected.
            var setIndex = -1;
            setIndex += itemCount;
            if (0 < totalExp) setIndex++;
            if (0 < totalMoney) setIndex++;

            //! 설정최대값보다 크면 출력하지 말자
            if (0 > setIndex || setIndex >= MaxSetCount)
                return;

            // The loader result is stored on the field and the task on the next line; the callback
            // reads both back from the field rather than taking them as arguments.
            field.QuestRewardPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.QuestRewardPopup>.Load(LoadComplete);
            field.QuestRewardPopup.RewardTask = taskFlyweight;
        }
        /// <summary>
        /// Asserts the loaded object is the one Open stored, then initializes it and builds from
        /// the task saved on it.
        /// </summary>
        static private void LoadComplete(NGameObject.NObject.NField.NControl.QuestRewardPopup objectControl)
        {
            var field = NGameObject.NObject.Static.Instance.Field;

            Swift.Infra.Trace.Assert(objectControl == field.QuestRewardPopup);

            Initialize();

            BuildPopup(field.QuestRewardPopup.RewardTask);
        }
        /// <summary>
        /// Hands the loaded asset and context to field.LoadCompleteUI first, because Initialize and
        /// BuildPopup both read field.QuestRewardPopup.Control.
        /// </summary>
        static private void LoadComplete(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            var field = NGameObject.NObject.Static.Instance.Field;

            field.LoadCompleteUI(obj, context);

            Initialize();

            BuildPopup(field.QuestRewardPopup.RewardTask);
        }
        /// <summary>
        /// Returns false without touching the UI when the entry count does not fit RewardSet, and
        /// true after the rows are built.
        /// </summary>
        static private bool BuildPopup(Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight taskFlyweight)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            var bindObj = field.QuestRewardPopup.Control;

            //! 경험치, 돈, 아이템을 셋팅한다
            //! 현재는 경험치, 돈, 아이템순으로 셋팅된다
            var totalExp = 0;
            var totalMoney = 0;
            var itemSet = new System.Collections.Generic.List<Logic.NTable.NSubFlyweight.Reward.Flyweight.ItemInfo>();
            if (null != taskFlyweight.Reward.CommonFlyweight)
            {
                totalMoney += taskFlyweight.Reward.CommonFlyweight.Reward.Money.Value;
                totalExp += taskFlyweight.Reward.CommonFlyweight.Reward.Experience.Value;
                itemSet.AddRange(taskFlyweight.Reward.CommonFlyweight.Reward.ItemElements);
            }

            Logic.NTable.NFlyweight.NQuest.Reward.Flyweight reward = null;
            if (true == taskFlyweight.Reward.ClassTree.TryGetValue(Logic.Static.Entity.User.Property.Player.Job.Class, out reward))
            {
                totalMoney += reward.Reward.Money.Value;
                totalExp += reward.Reward.Experience.Value;
                itemSet.AddRange(reward.Reward.ItemElements);
            }

            // The index chooses one RewardSet layout, and the rows below fill its AttachPoint
            // entries from 0 through setIndex, one per entry.
            var setIndex = -1;
            setIndex += itemSet.Count;
            if (0 < totalExp) setIndex++;
            if (0 < totalMoney) setIndex++;

            //! 설정최대값보다 크면 만들지 말자
            if (0 > setIndex || setIndex >= bindObj.RewardSet.Length)
                return false;

            // Destroys rows from the previous build and hides every set, so reopening or
            // rebuilding does not stack rows or leave another set visible.
            Clear();

            var questName = string.Empty;
            // The title is shown only when the quest's pair is the XML quest flyweight; otherwise
            // only the prefix is set.
            var questData = taskFlyweight.Quest.pair as ClientLogic.Table.NXml.Quest.Flyweight;
            if (null != questData)
            {
                questName = "< " + questData.Title + " >";
            }

            var reward_0 = bindObj.RewardSet[setIndex];
            reward_0.gameObject.SetActive(true);
            reward_0.TitleText.SetText("[F37200]" + questName);
            // Advances once per row, placing experience first, money second, then class items,
            // then common items.
            var parentIndex = 0;
            //! 경험치
            if (0 < totalExp)
            {
                var addItem = (NGameObject.NControl.NQuestRewardPopup.QuestRewardItem)UnityEngine.Object.Instantiate(bindObj.RewardItem);
                addItem.SetType(NGameObject.NControl.NQuestRewardPopup.QuestRewardItem.EType.ExpSet);
                addItem.transform.parent = reward_0.AttachPoint[parentIndex].transform;
                addItem.transform.localScale = UnityEngine.Vector3.one;
                addItem.transform.localPosition = UnityEngine.Vector3.zero;

                addItem.NameText.SetText("[777777]+ " + totalExp);

                parentIndex++;
            }
            //! 돈
            if (0 < totalMoney)
            {
                var addItem = (NGameObject.NControl.NQuestRewardPopup.QuestRewardItem)UnityEngine.Object.Instantiate(bindObj.RewardItem);
                addItem.SetType(NGameObject.NControl.NQuestRewardPopup.QuestRewardItem.EType.MoneySet);
                addItem.gameObject.transform.parent = reward_0.AttachPoint[parentIndex].transform;
                addItem.transform.localScale = UnityEngine.Vector3.one;
                addItem.transform.localPosition = UnityEngine.Vector3.zero;

                var message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIQuestRewardPopup_Money");
                // totalMoney is positive inside this branch, so the cast to ulong keeps its value
                // for formatting.
                var moneyText = Common.FormatMoneyType((ulong)totalMoney);
                addItem.NameText.SetText("[777777]" + moneyText + " " + message);

                parentIndex++;
            }

            // reward is non-null only when the class lookup above succeeded.
            if(null != reward)
            {
                foreach (var itemInfo in reward.Reward.ItemElements)
                {
                    var itemData = itemInfo.Item.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                    var addItem = (NGameObject.NControl.NQuestRewardPopup.QuestRewardItem)UnityEngine.Object.Instantiate(bindObj.RewardItem);
                    addItem.SetType(NGameObject.NControl.NQuestRewardPopup.QuestRewardItem.EType.ItemSet);
                    addItem.gameObject.transform.parent = reward_0.AttachPoint[parentIndex].transform;
                    addItem.transform.localScale = UnityEngine.Vector3.one;
                    addItem.transform.localPosition = UnityEngine.Vector3.zero;

                    var itemMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemData.Language);
                    addItem.NameText.SetText("[777777]" + itemMessage);
                    addItem.ItemIcon.SetSprite(itemData.IconName);

                    // A count is shown only above one; otherwise the text is set empty so a reused
                    // prefab text does not show.
                    if (1 < itemInfo.Count.Value)
                    {
                        addItem.ItemCountText.SetText("x" + itemInfo.Count.Value.ToString());
                    }
                    else
                    {
                        addItem.ItemCountText.SetText(string.Empty);
                    }

                    parentIndex++;
                }
            }

            if(null != taskFlyweight.Reward.CommonFlyweight)
            {
                foreach (var itemInfo in taskFlyweight.Reward.CommonFlyweight.Reward.ItemElements)
                {
                    var itemData = itemInfo.Item.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                    var addItem = (NGameObject.NControl.NQuestRewardPopup.QuestRewardItem)UnityEngine.Object.Instantiate(bindObj.RewardItem);
                    addItem.SetType(NGameObject.NControl.NQuestRewardPopup.QuestRewardItem.EType.ItemSet);
                    addItem.gameObject.transform.parent = reward_0.AttachPoint[parentIndex].transform;
                    addItem.transform.localScale = UnityEngine.Vector3.one;
                    addItem.transform.localPosition = UnityEngine.Vector3.zero;

                    var itemMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemData.Language);
                    addItem.NameText.SetText("[777777]" + itemMessage);

                    addItem.ItemIcon.SetSprite(itemData.IconName);

                    if (1 < itemInfo.Count.Value)
                    {
                        addItem.ItemCountText.SetText("x" + itemInfo.Count.Value.ToString());
                    }
                    else
                    {
                        addItem.ItemCountText.SetText(string.Empty);
                    }

                    parentIndex++;
                }
            }

            // Fonts are applied after every row is instantiated so the new rows are included.
            NGameProcess.NField.NHandler.NControl.Common.SetFont(field.QuestRewardPopup.Control);
            return true;
        }
        /// <summary>
        /// Does nothing when the popup is not loaded or bound, so Close and BuildPopup can call it
        /// at any time.
        /// </summary>
        static private void Clear()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.QuestRewardPopup || null == field.QuestRewardPopup.Control)
                return;

            var bindObj = field.QuestRewardPopup.Control;
            foreach (var setObj in bindObj.RewardSet)
            {
                foreach (var parentObj in setObj.AttachPoint)
                {
                    // GetComponentInChildren returns a single row, so one row per attach point is
                    // destroyed, matching the one row BuildPopup places on each.
                    var child = parentObj.GetComponentInChildren<NGameObject.NControl.NQuestRewardPopup.QuestRewardItem>();
                    if (null != child && null != child.transform && null != child.gameObject)
                        UnityEngine.Object.Destroy(child.gameObject);
                }
                // Every set ends empty and inactive; BuildPopup reactivates only the one it
                // chooses.
                setObj.TitleText.SetText(string.Empty);
                setObj.gameObject.SetActive(false);
            }
        }
        static public void Close()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            // A popup that is still loading has no Control and is left in place by this check.
            if (null == field.QuestRewardPopup || null == field.QuestRewardPopup.Control)
                return;

            Clear();

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.QuestRewardPopup>.Unload(field.QuestRewardPopup);
            // Clearing the field lets the next Open start a fresh load instead of reusing the
            // unloaded object.
            field.QuestRewardPopup = null;
        }
    }
}
