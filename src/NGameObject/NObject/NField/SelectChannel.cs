/*
 * Holds the state of the channel selection screen: the server Group, a selection flag, the focused
 * infra index and the channels keyed by int. The SelectChannel control is exposed through a typed
 * cast.
 */
using UnityEngine;
using System.Collections.Generic;
using Swift;
using Swift.Infra;
using Logic.NConfig;
using NGameObject.NControl;
using static Logic.NFeature.GameServer;
using Logic.NFeature;
using Logic.NFeature.NProperty;
using Logic.NTable.NDynamic;

namespace NGameObject.NObject.NField
{
    namespace NControl
    {
        public class SelectChannel : AObjectControl
        {
            public NGameObject.NControl.SelectChannel Control
            {
                get
                {
                    return this.GetControl() as NGameObject.NControl.SelectChannel;
                }
            }
            public Group Group;
            public bool IsSelect;

            public ushort FocusInfraIndex { get; set; }

            /// <summary>
            /// Created with the object and returned as-is by DicChannel, so callers fill and clear
            /// this same instance.
            /// </summary>
            private Dictionary<int, Channel> dicChannel = new Dictionary<int, Channel>();
            public Dictionary<int, Channel> DicChannel
            {
                get
                {
                    return this.dicChannel;
                }
            }
        }
    }
}
