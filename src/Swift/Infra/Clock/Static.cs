/*
 * Holds a process-wide IServerTime that stays null until assigned.
 */
namespace Swift.Infra.Clock {
	public static class Static {
		public static IServerTime ServerTime { get; set; }
	}
}
