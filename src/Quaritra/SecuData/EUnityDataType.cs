/*
 * Value kinds start at 1, so the default zero matches no member.
 */
namespace Quaritra.SecuData
{
	public enum EUnityDataType
	{
		U_NORMAL=1,
		U_FLOAT=2,
		U_DOUBLE=3,
	}
}
