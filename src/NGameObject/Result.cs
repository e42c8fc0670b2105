/*
 * String codes for in-app purchase results, grouped into a generic block, a Google IAP block, an
 * Apple IAP block and one device-level code. The value of each constant is exactly its own name,
 * so a code can be logged, compared or used as a key by that name.
 */
namespace NGameObject
{
    namespace NPurchase
    {
        public static class Result
        {
            /// <summary>
            /// Because these are const, their values are copied into calling code at compile time,
            /// so changing a value means rebuilding every assembly that uses it.
            /// </summary>
            public const string IAP_NotInitialized = "IAP_NotInitialized";
            public const string IAP_UnknownApp = "IAP_UnknownApp";
            public const string IAP_Unknown = "IAP_Unknown";
            public const string IAP_Undefined = "IAP_Undefined";

            /// <summary>
            /// Failures of the purchase flow itself: a cancelled request, a bad or unavailable
            /// product, a purchase already in progress, failed validation or approval, and a failed
            /// read of the purchase.
            /// </summary>
            public const string IAP_UserCancelled = "IAP_UserCancelled";
            public const string IAP_InvalidProductID = "IAP_InvalidProductID";
            public const string IAP_UnavailableProduct = "IAP_UnavailableProduct";
            public const string IAP_AlreadyInProgress = "IAP_AlreadyInProgress";
            public const string IAP_ValidationFailed = "IAP_ValidationFailed";
            public const string IAP_FailedToApproval = "IAP_FailedToApproval"; //자체검증 실패
            public const string IAP_FailedToReadPurchase = "IAP_FailedToReadPurchase";

            #region Google IAP
            /// <summary>
            /// Google IAP codes; as with every member here, anything that matches by string must
            /// use the exact text of the constant, character for character.
            /// </summary>
            public const string IAP_Billing_Unavailable = "IAP_Billing_Unavailable";
            public const string IAP_Already_Owned = "IAP_Already_Owned";
            public const string IAP_Not_Owned = "IAP_Not_Owned";
            public const string IAP_Server_Exception = "IAP_Server_Exception";
            public const string IAP_Missing_Token = "IAP_Missing_Token";
            public const string IAP_Subscriptions_Not_Available = "IAP_Subscriptions_Not_Available";
            public const string IAP_Invalid_Consumption = "IAP_Invalid_Consumption";
            public const string IAP_Deeveloper_Error = "IAP_Deeveloper_Error";
            public const string IAP_Error = "IAP_Error";
            public const string IAP_Error_Base = "IAP_Error_Base";
            public const string IAP_Bad_Response = "IAP_Bad_Response";
            public const string IAP_Verification_Failed = "IAP_Verification_Failed";
            public const string IAP_Intent_Failed = "IAP_Intent_Failed";
            public const string IAP_Unknown_Purchase_Response = "IAP_Unknown_Purchase_Response";
            #endregion Google IAP

            #region APPLE IAP
            /// <summary>
            /// Apple IAP codes, matched the same way by their exact text.
            /// </summary>
            public const string IAP_ClientInvalid = "IAP_ClientInvalid";
            public const string IAP_CloudServicePermissionDenied = "IAP_CloudServicePermissionDenied";
            public const string IAP_CloudServiceNetworkConnectionFailed = "IAP_CloudServiceNetworkConnectionFailed";
            public const string IAP_NoProductToRestore = "IAP_NoProductToRestore";
            public const string IAP_Deffered = "IAP_Deffered";
            #endregion APPLE IAP

            /// <summary>
            /// This one sits outside both store regions, so the grouping ties it to neither store.
            /// </summary>
            public const string IAP_BillingDisabledDevice = "IAP_BillingDisabledDevice";
        }

    }
}
