// Stands in for the Toy SDK (NPA): NPNotificationTime, when a local push fires (a date, or a delay).
namespace NPA
{
    public class NPNotificationTime
    {
        public int year;
        public int month;
        public int day;
        public int hour;
        public int minute;
        public int second;

        public NPNotificationTime(int year, int month, int day, int hour, int minute, int second)
        {
            this.year = year;
            this.month = month;
            this.day = day;
            this.hour = hour;
            this.minute = minute;
            this.second = second;
        }
    }
}
