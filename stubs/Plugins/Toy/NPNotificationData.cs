// Stands in for the Toy SDK (NPA): NPNotificationData, one local push to schedule.
namespace NPA
{
    public class NPNotificationData
    {
        public int notificationId;
        public string message;
        public string customKeyValue;
        public NPNotificationTime time;
        /// <summary>
        /// NPAccount.LOCAL_PUSH_TYPE_ON (time is a date) or LOCAL_PUSH_TYPE_AFTER (time is a delay).
        /// </summary>
        public int type;

        public NPNotificationData(int notificationId, string message, string customKeyValue, NPNotificationTime time, int type)
        {
            this.notificationId = notificationId;
            this.message = message;
            this.customKeyValue = customKeyValue;
            this.time = time;
            this.type = type;
        }
    }
}
