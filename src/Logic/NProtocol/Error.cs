/*
 * Holds the error code Ack reports when a reply's status fields cannot be read.
 */
namespace Logic.NProtocol
{
    internal class Error
    {
        /// <summary>
        /// Stored by Ack as its Error, with Result set to 100, when deserializing fails.
        /// </summary>
        public const uint AckDeserializeFail = 1 ;
    }

}
