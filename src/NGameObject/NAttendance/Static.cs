/*
 * Lazily created singleton for the shared Attendance object. The instance and its Attendance are
 * built on the first read of Instance.
 */
namespace NGameObject.NAttendance
{
    public class Static
    {
        private static Static instance = null;

        private Static()
        {
            this.Attendance = new Attendance();
        }

        public static Static Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Static();
                }
                return instance;
            }
        }

        public Attendance Attendance { get; private set; }
    }
}
