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

        /// <summary>
        /// A successful answer with its result: {"errorCode":0,"result":{...}}.
        /// </summary>
        public NPResult(NPRequestTypeTag requestTag, System.Text.Json.Nodes.JsonObject result)
        {
            this.requestTag = requestTag;
            System.Text.Json.Nodes.JsonObject body = new System.Text.Json.Nodes.JsonObject();
            body["errorCode"] = 0;
            body["result"] = result;
            this.resultJson = new SimpleJSON.JSONNode(body);
        }
    }
}
