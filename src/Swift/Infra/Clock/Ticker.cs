/*
 * Exposes Environment.TickCount milliseconds as a long. The int source still wraps to negative
 * after about 24.9 days.
 */
using System;

namespace Swift.Infra.Clock {
	public static class Ticker {
		public static long TickCount {
			get { return Environment.TickCount; }
		}
	}
}
