/*
 * Steps the channel number in the Gstar option popup down. While connected, it shows the nearest
 * lower channel in the connected channel's group, measured from the connected channel rather than
 * the label; while offline, it decrements the label.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NGstarOption
{
    public class ChannelLeft : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NControl.GstarOption popup = NGameObject.NObject.NStatic.Static.Instance.GstarOption.Control;

            Logic.NFeature.GameServer.Channel currentChannel = Logic.Static.Entity.GameServer.ConnectedChannel;
            if (currentChannel != null)
            {
                Logic.NFeature.GameServer.Channel currentMinChannel = null;
                foreach (Logic.NFeature.GameServer.Channel channel in Logic.Static.Entity.GameServer.ConnectedChannel.Group.ChannelTree.Values)
                {
                    if (channel.ChannelIndex >= currentChannel.ChannelIndex)
                    {
                        continue;
                    }

                    if (null == currentMinChannel)
                    {
                        currentMinChannel = channel;
                        continue;
                    }

                    // The largest index below the current one wins; for example, current 5 among
                    // channels 1, 3, 4 and 7 gives 4.
                    if (channel.ChannelIndex > currentMinChannel.ChannelIndex)
                    {
                        currentMinChannel = channel;
                        continue;
                    }
                }

                // With no lower channel, the connected channel itself is shown.
                if (null == currentMinChannel)
                {
                    currentMinChannel = currentChannel;
                }

                popup.ChannelText.SetText(currentMinChannel.ChannelIndex.ToString(), false);
            }
            else
            {
                int currentIndex = 0;
                // A label that is not a number leaves the display as it is.
                if (!int.TryParse(popup.ChannelText.Label.text, out currentIndex)) { return; }

                currentIndex = currentIndex - 1;
                // For example, "3" becomes 2, while "1" would give 0 and is dropped, so 1 is the
                // lowest number shown.
                if (0 >= currentIndex) { return; }

                popup.ChannelText.SetText(currentIndex.ToString(), false);
            }
        }
    }
}
