/*
 * Steps the channel number in the Gstar option popup up. While connected, it shows the nearest
 * higher channel in the connected channel's group, measured from the connected channel rather than
 * the label; while offline, it increments the label.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NGstarOption
{
    public class ChannelRight : NBase.NObject.IHandler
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
                Logic.NFeature.GameServer.Channel currentMaxChannel = null;
                foreach (Logic.NFeature.GameServer.Channel channel in Logic.Static.Entity.GameServer.ConnectedChannel.Group.ChannelTree.Values)
                {
                    if (channel.ChannelIndex <= currentChannel.ChannelIndex)
                    {
                        continue;
                    }

                    if (null == currentMaxChannel)
                    {
                        currentMaxChannel = channel;
                        continue;
                    }

                    // The smallest index above the current one wins; for example, current 5 among
                    // channels 3, 6, 8 and 9 gives 6.
                    if (channel.ChannelIndex < currentMaxChannel.ChannelIndex)
                    {
                        currentMaxChannel = channel;
                        continue;
                    }
                }

                // With no higher channel, the connected channel itself is shown.
                if (null == currentMaxChannel)
                {
                    currentMaxChannel = currentChannel;
                }

                popup.ChannelText.SetText(currentMaxChannel.ChannelIndex.ToString(), false);
            }
            else
            {
                int currentIndex = 0;
                // A label that is not a number leaves the display as it is.
                if (!int.TryParse(popup.ChannelText.Label.text, out currentIndex)) { return; }

                currentIndex = currentIndex + 1;
                // For example, "9" becomes 10, while "10" would give 11 and is dropped, so 10 is
                // the highest number shown.
                if (10 < currentIndex) { return; }

                popup.ChannelText.SetText(currentIndex.ToString(), false);
            }
        }
    }
}
