namespace Common
{
    /// <summary>
    /// What an account link request asks for (QA_Association's first two values): the state the
    /// link goes to and the service it links. The Tapjoy option handler (NGameProcess/Associate.cs)
    /// asks to connect Tapjoy; the tree names no other value.
    /// </summary>
    public static class Association
    {
        public enum ASSOCIATE_STATE
        {
            CONNECT,
        }

        public enum ASSOCIATE_SERVICE
        {
            TAP_JOY,
        }
    }
}
