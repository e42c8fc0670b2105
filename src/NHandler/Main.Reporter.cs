using UnityEngine;

namespace NHandler
{
    public partial class Main
    {
        /// <summary>
        /// Puts the in-game log reporter on an object of its own: the Reporter first, since
        /// ReporterGUI takes it from the same object when it wakes.
        /// </summary>
        public void CreateReporter()
        {
            GameObject reporter = new GameObject("Reporter");
            reporter.AddComponent<Reporter>();
            reporter.AddComponent<ReporterGUI>();
        }
    }
}
