/*
 * Platform settings for Android. The debug, test and develop flags are off, the store name is
 * fixed and Open does nothing; a nested holder keeps an optional reference to the current
 * activity.
 */
using UnityEngine;


namespace NBase
{
    namespace NPlatform
    {
        public class Android : Platform.ICommand
        {
            private UnityPlayer unityPlayer = new UnityPlayer();


            public Android()
            {
            }

            public void Open()
            {
            }

            public bool Debug
            { get { return false; } }

            public bool Test
            { get { return false; } }

            public bool Develop
            { get { return false; } }

            public string Store
            { get { return "GooglePlay"; } }

            /// <summary>
            /// Holds a settable AndroidJavaObject for the current activity; nothing in this class
            /// assigns it.
            /// </summary>
            public class UnityPlayer
            {
                public UnityPlayer() {
                }

                public AndroidJavaObject CurrentActivity { get; set; }
            }
        }
    }
}
