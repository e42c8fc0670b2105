/*
 * Platform settings for iOS: the debug, test and develop flags are off, the store name is fixed
 * and Open does nothing.
 */
using UnityEngine;


namespace NBase
{
    namespace NPlatform
    {
        public class IOS : Platform.ICommand
        {
            public IOS()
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
            { get { return "AppStore"; } }
        }
    }
}
