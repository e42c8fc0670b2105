/*
 * Frame counter that advances only after its value has been read: reading Frame arms it, and
 * AddFrame then increments once and disarms it.
 */
namespace NBase.NObject
{
    public class PacketFrame
    {   
        uint frame = 1;
        public uint Frame
        {   
            get 
            {
                useLock = true;
                return frame;
            }
        }

        //! Frame을 더한 후 lock한다.
        bool useLock = false;
        public void AddFrame()
        {
            if (false == useLock)
                return;

            useLock = false;

            ++frame;
        }
    }
}
