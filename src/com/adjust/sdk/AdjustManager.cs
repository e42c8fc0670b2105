/*
 * Adjust environment choices and log levels, which run from Verbose at 1 to Assert at 6.
 */
namespace com.adjust.sdk
{
	public enum AdjustEnvironment
	{
		Sandbox = 0,
		Production = 1
	}

	public enum AdjustLogLevel
	{
		Verbose = 1,
		Debug = 2,
		Info = 3,
		Warn = 4,
		Error = 5,
		Assert = 6,
	}
}
