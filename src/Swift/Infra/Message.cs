namespace Swift.Infra
{
    /// <summary>
    /// One packet as received: its code and its body, without the header.
    /// </summary>
    public class Message
    {
        public Message(uint code, byte[] body)
        {
            Code = code;
            Body = body;
        }

        public uint Code { get; private set; }
        public byte[] Body { get; private set; }
    }
}
