/*
 * Shows expedition notices one at a time in TextNotify, each for a number of seconds measured on
 * server local time. The enum SetNotify queues start-ago, start and finish notices; the string
 * SetNotify replaces the shown notice at once. LateUpdate takes the next queued notice when none
 * is shown or the current one has expired, and formats the text for its type. It turns the object
 * off when the queue is empty or the notice does not fit the current world type. SetNotify turns
 * the object back on, which resumes LateUpdate.
 */
using System;
namespace NGameObject.NControl.NMainInterface
{
	public class ExpeditionNotify : UnityEngine.MonoBehaviour
	{
        /// <summary>
        /// Member names double as message keys, because LateUpdate looks up MessageType.ToString()
        /// to get the text format.
        /// </summary>
        public enum MessageType
        {
            None,

            Expedition_Start_Ago = 1,
            Expedition_Start = 2,
            Expedition_Finish = 3,

            Expedition_AllMonster_Killed = 4,
            Expedition_Boss_Enter_Ago = 5,
            Expedition_Finish_WorldMove_Count = 6, 

        }

        /// <summary>
        /// Member names are also looked up as message keys for the time unit in the start-ago
        /// notice.
        /// </summary>
        public enum ClockType
        {
            None,

            Expedition_Start_Ago_Min = 1,
            Expedition_Start_Ago_Second = 2,
        }

        /// <summary>
        /// showSecond is a duration; endTime is filled when the notice becomes the shown one,
        /// except in the string SetNotify, which fills it at once.
        /// </summary>
        public class NotifyData
        {
            public int showSecond = 0;
            public ExpeditionNotify.MessageType messageType = 0;

            public int countValue = 0;
            public ExpeditionNotify.ClockType clockType = 0;
            public System.DateTime endTime = System.DateTime.MinValue;
            public string bossNameCode = string.Empty;
            public string languageCode = String.Empty;
        }

        /// <summary>
        /// The ranking request is sent when showRankingCount reaches this value.
        /// </summary>
        private const int showRankingMaxCount = 4;

		public UIBase.NComponent.CUIText TextNotify;

        private System.Collections.Generic.Queue<ExpeditionNotify.NotifyData> NotifyQueue = new System.Collections.Generic.Queue<NotifyData>();

        /// <summary>
        /// Counts world-move count notices set in a row through the string SetNotify; any other
        /// type set there resets it to 0.
        /// </summary>
        private int showRankingCount = 0;
        private ExpeditionNotify.NotifyData ShowNotify;

        /// <summary>
        /// An unmatched string leaves the default None, which LateUpdate shows by looking up
        /// languageCode instead.
        /// </summary>
        private ExpeditionNotify.MessageType ChangeMessageType(string messageType)
        {
            ExpeditionNotify.MessageType type = new ExpeditionNotify.MessageType();
            switch (messageType)
            {
                case "Expedition_Start_Ago":
                    type = ExpeditionNotify.MessageType.Expedition_Start_Ago;
                    break;
                case "Expedition_Start":
                    type = ExpeditionNotify.MessageType.Expedition_Start;
                    break;
                case "Expedition_AllMonster_Killed":
                    type = ExpeditionNotify.MessageType.Expedition_AllMonster_Killed;
                    break;
                case "Expedition_Boss_Enter_Ago":
                    type = ExpeditionNotify.MessageType.Expedition_Boss_Enter_Ago;
                    break;
                case "Expedition_Finish_WorldMove_Count":
                    type = ExpeditionNotify.MessageType.Expedition_Finish_WorldMove_Count;
                    break;
                case "Expedition_Finish":
                    type = ExpeditionNotify.MessageType.Expedition_Finish;
                    break;
            }
            return type;
        }

        /// <summary>
        /// Only Expedition_Start_Ago, Expedition_Start and Expedition_Finish are accepted; any
        /// other type returns without queuing.
        /// </summary>
        public void SetNotify(int showSecond, ExpeditionNotify.MessageType messageType, string bossNameCode = "", int countValue = 0, ExpeditionNotify.ClockType clockType = 0)
        {
            if (messageType != ExpeditionNotify.MessageType.Expedition_Start_Ago && messageType != ExpeditionNotify.MessageType.Expedition_Start && messageType != ExpeditionNotify.MessageType.Expedition_Finish)
            {
                return;
            }

            // Drops the notice when a queued entry already has the same bossNameCode; inside this
            // loop the shown notice's code is compared as well.
            foreach (ExpeditionNotify.NotifyData obj in this.NotifyQueue)
            {
                if (obj.bossNameCode.Equals(bossNameCode))
                {
                    return;
                }

                if (ShowNotify != null)
                {
                    if (this.ShowNotify.bossNameCode.Equals(bossNameCode))
                    {
                        return;
                    }
                }
            }

            ExpeditionNotify.NotifyData data = new ExpeditionNotify.NotifyData();
            data.showSecond = showSecond;
            data.messageType = messageType;
            data.countValue = countValue;
            data.clockType = clockType;
            data.bossNameCode = bossNameCode;
            data.languageCode = string.Empty;
            // endTime is still MinValue here; LateUpdate sets it on dequeue, so showSecond counts
            // from when the notice appears.
            this.NotifyQueue.Enqueue(data);

            if (this.gameObject.activeInHierarchy != true)
            {
                this.gameObject.SetActive(true);
            }            
        }

        /// <summary>
        /// Replaces the shown notice immediately and leaves the queue alone, so queued notices
        /// resume after this one expires. languageCode keeps the raw string for the None case.
        /// </summary>
        public void SetNotify(int showSecond, string messageType, int countValue = 0, ExpeditionNotify.ClockType clockType = 0, string bossNameCode = "")
        {
            System.DateTime currentTick = Swift.Infra.Clock.Static.ServerTime.LocalTime();

            this.ShowNotify = new ExpeditionNotify.NotifyData();
            this.ShowNotify.endTime = currentTick.AddSeconds(showSecond);
            this.ShowNotify.messageType = ChangeMessageType(messageType);
            this.ShowNotify.countValue = countValue;
            this.ShowNotify.clockType = clockType;
            this.ShowNotify.bossNameCode = bossNameCode;
            this.ShowNotify.languageCode = messageType;

            if (this.ShowNotify.messageType == ExpeditionNotify.MessageType.Expedition_Finish_WorldMove_Count)
            {
                this.showRankingCount++;
            }
            else
            {
                this.showRankingCount = 0;
            }

            if (this.gameObject.activeInHierarchy != true)
            {
                this.gameObject.SetActive(true);
            }
        }

        private void LateUpdate()
        {
            System.DateTime currentTick = Swift.Infra.Clock.Static.ServerTime.LocalTime();

            // With nothing shown, the next queued notice is taken, or the object is hidden when
            // the queue is empty.
            if (this.ShowNotify == null)
            {

                if (0 >= this.NotifyQueue.Count)
                {
                    this.gameObject.SetActive(false);                   
                    return;
                }

                ShowNotify = this.NotifyQueue.Dequeue();
                ShowNotify.endTime = currentTick.AddSeconds(ShowNotify.showSecond);
            }

            // An expired notice is replaced by the next queued one, or cleared with the object
            // hidden. A freshly dequeued notice with a non-negative showSecond ends at or after
            // now, so it does not expire in the same frame.
            if (this.ShowNotify.endTime < currentTick)
            {
                if (0 >= this.NotifyQueue.Count)
                {
                    this.ShowNotify = null;
                    this.gameObject.SetActive(false);
                    return;
                }

                this.ShowNotify = this.NotifyQueue.Dequeue();
                ShowNotify.endTime = currentTick.AddSeconds(ShowNotify.showSecond);
            }

            // The enum name is the message key; each branch below fills a different argument list
            // into that format.
            var languageName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(ShowNotify.messageType.ToString());

            if (ShowNotify.messageType == ExpeditionNotify.MessageType.Expedition_AllMonster_Killed)
            {
                this.TextNotify.SetText(languageName);
            }
            else if (ShowNotify.messageType == ExpeditionNotify.MessageType.Expedition_Start || ShowNotify.messageType == ExpeditionNotify.MessageType.Expedition_Finish)
            {
                string bossName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(ShowNotify.bossNameCode);
                string notifyMessage = string.Format(languageName, bossName);
                this.TextNotify.SetText(notifyMessage);
            }
            else if (ShowNotify.messageType == ExpeditionNotify.MessageType.Expedition_Start_Ago)
            {
                // Example: countValue 5 with clockType Expedition_Start_Ago_Min passes 5, the text
                // for "Expedition_Start_Ago_Min" and the boss name as arguments 0, 1 and 2.
                string clockTypeName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(ShowNotify.clockType.ToString());
                string bossName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(ShowNotify.bossNameCode);
                string notifyMessage = string.Format(languageName, ShowNotify.countValue, clockTypeName, bossName);
                this.TextNotify.SetText(notifyMessage);
            }
            else if (ShowNotify.messageType == ExpeditionNotify.MessageType.Expedition_Boss_Enter_Ago)
            {
                string bossName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(ShowNotify.bossNameCode);
                string notifyMessage = string.Format(languageName, ShowNotify.countValue, bossName);
                this.TextNotify.SetText(notifyMessage);
            }
            else if (ShowNotify.messageType == ExpeditionNotify.MessageType.Expedition_Finish_WorldMove_Count)
            {
                // Example: four calls in a row to the string SetNotify with this type raise
                // showRankingCount from 0 to 4, so the next frame that shows the notice sends the
                // request.
                string notifyMessage = string.Format(languageName, ShowNotify.countValue);
                this.TextNotify.SetText(notifyMessage);

                // The ranking request fires once when the fourth consecutive count notice is shown;
                // the count then moves past 4 so later frames do not send it again.
                if (showRankingCount == showRankingMaxCount)
                {
                    //보상 랭킹창 호출
                    showRankingCount++;
                    Logic.NPerform.NGame.NExpedition.QA_RankingOpen.Send();
                }
            }
            else if (ShowNotify.messageType == ExpeditionNotify.MessageType.None)
            {
                // None comes only from the string SetNotify with an unmatched string, and that raw
                // string is then used as the message key.
                languageName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(ShowNotify.languageCode);
                this.TextNotify.SetText(languageName);
            }

            // Start-ago, start and finish notices belong outside the world type
            // "ExpeditionDungeon". Inside it the notice is dropped, the ranking count is reset and
            // the object is hidden. The text was already set this frame, and queued notices wait
            // until SetNotify turns the object on again.
            if (ShowNotify.messageType == ExpeditionNotify.MessageType.Expedition_Start_Ago || ShowNotify.messageType == ExpeditionNotify.MessageType.Expedition_Start || ShowNotify.messageType == ExpeditionNotify.MessageType.Expedition_Finish)
            {
                string type = Logic.Static.Entity.User.Property.World.Flyweight.Emigrater.Type.Type;
                if (type.Equals("ExpeditionDungeon"))
                {
                    ShowNotify = null;
                    showRankingCount = 0;
                    this.gameObject.SetActive(false);
                    return;
                }
            }

            // The in-dungeon notices follow the opposite rule and are dropped anywhere except
            // "ExpeditionDungeon".
            if (ShowNotify.messageType == ExpeditionNotify.MessageType.Expedition_AllMonster_Killed
                || ShowNotify.messageType == ExpeditionNotify.MessageType.Expedition_Boss_Enter_Ago
                || ShowNotify.messageType == ExpeditionNotify.MessageType.Expedition_Finish_WorldMove_Count)
            {
                string type = Logic.Static.Entity.User.Property.World.Flyweight.Emigrater.Type.Type;
                if (!type.Equals("ExpeditionDungeon"))
                {
                    ShowNotify = null;
                    showRankingCount = 0;
                    this.gameObject.SetActive(false);
                    return;
                }
            }
        }
	}
}
