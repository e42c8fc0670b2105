/*
 * A tutorial step that opens the channel selection UI on a made-up server group built from the
 * connected channel. args gives the channel count. Each made-up channel has a consecutive infra
 * index starting at the connected channel's index. While the UI loads, the tutorial page is marked
 * Pending. A coroutine clears Pending once the SelectChannel control exists.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NWorldMap
{

    //----------------------------------------------------------------------------------------
    public class OpenChannel : IStrategy, Swift.Infra.NFlyweight.IStrategy
    //----------------------------------------------------------------------------------------
    {
        public string Type
        {
            get
            {
                return "WorldMap_OpenChannel";
            }
        }
        public void Execute(string args)
        {
            NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
            if (null == scene.FieldMap || null == scene.FieldMap.Control)
            {
                return;
            }

            ushort channelMaxCount = 0;
            // Text that is not a number, or lies outside 0 to 65535, ends the step without opening
            // anything.
            if (false == System.UInt16.TryParse(args, out channelMaxCount))
            {
                return;
            }

            // The count is clamped to the range 2 to 100. For example, "1" becomes 2 and "500"
            // becomes 100.
            channelMaxCount = System.Math.Max((ushort)2, channelMaxCount);
            channelMaxCount = System.Math.Min((ushort)100, channelMaxCount);

            Logic.NFeature.GameServer.Channel connected = Logic.Static.Entity.GameServer.ConnectedChannel;

            // The group reuses the connected channel's group index and is given fixed load figures
            // of 100 and 1.
            Logic.NFeature.GameServer.Group group = new Logic.NFeature.GameServer.Group(connected.Group.Index);
            group.MaxConnection = 100;
            group.Connection = 1;

            for (ushort i = 0; i < channelMaxCount; ++i)
            {
                // The index wraps at 65535. For example, a connected index of 10 with i = 2 gives
                // 12, and 65534 with i = 1 gives 0.
                ushort channelInfraIndex = (ushort)((connected.InfraIndex + i) % 65535);
                Logic.NFeature.GameServer.Channel channel = new Logic.NFeature.GameServer.Channel(
                    channelInfraIndex
                    , (ushort)(i + 1)
                    , 100
                    , 1
                    , true
                    , group
                    , true
                    , true);

                // Channels are keyed by infra index, and their displayed numbers run from 1 to
                // channelMaxCount.
                group.ChannelTree.Add(channelInfraIndex, channel);
            }

            SelectChannel.Open(group);

            // Start Routime
            scene.SystemTutorial.ActiveSubject.Page.Pending = true;
            // Pending is set before the coroutine starts. The routine runs on the tutorial's
            // MonoBehaviour and is the only place here that clears the flag.
            scene.SystemTutorial.MonoBehaviour.StartCoroutine(Routine());
        }

        /// <summary>
        /// Yields one frame at a time until both the SelectChannel object and its Control exist,
        /// then releases the tutorial page.
        /// </summary>
        private System.Collections.IEnumerator Routine()
        {
            NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
            while (null == scene.SelectChannel || null == scene.SelectChannel.Control)
            {
                yield return null;
            }

            scene.SystemTutorial.ActiveSubject.Page.Pending = false;
        }
    }
}
