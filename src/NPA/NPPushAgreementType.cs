/*
 * Push consent flag, where the enum's default value of zero means disagree.
 */
namespace NPA
{
    public enum NPPushAgreementType
    {
        PushDisagree = 0,
        PushAgree = 1
    }

}
