/*
 * Declares a disposable, tag-constructed profiling scope. It has static per-tag count and byte
 * totals, and Initialized reports whether the static history dictionary has been created.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ClientLogic.NDebug {
	public class Profiler2 : IDisposable {
		struct Info {
			public int count;
			public long bytes;
		}

		bool disposed;

		static Dictionary<string, Info> history;
		static long lastBytes;
		static string lastTag;

		/// <summary>
		/// Private, so callers must supply a tag to construct an instance.
		/// </summary>
		Profiler2() {}

		public Profiler2(string tag) {
		}

		public static void Init() {
		}

		public static bool Initialized() {
			return (null != history);
		}

		public static void Flush() {
		}

		public void Dispose() {
		}
	}
}
