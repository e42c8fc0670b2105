// Stands in for the Toy SDK: NPResult, the answer to one request (kept in src/NPA for its NPRequestTypeTag).
namespace NPA
{
    public class NPResult
    {
        public NPRequestTypeTag requestTag;
        public int errorCode;
        /// <summary>
        /// The answer's body; its "errorCode" repeats errorCode.
        /// </summary>
        public SimpleJSON.JSONNode resultJson;

        public NPResult(NPRequestTypeTag requestTag, NPErrorCode errorCode)
        {
            this.requestTag = requestTag;
            this.errorCode = (int)errorCode;
            this.resultJson = SimpleJSON.JSON.Parse("{\"errorCode\":" + this.errorCode + "}");
        }
    }
}
