/*
 * Samples memory statistics on a timer and keeps a rolling history of them. Each sample reads
 * Android figures through a Java call on the current activity, plus Unity profiler, managed GC and
 * estimated texture sizes. Every sample is also written out as a CSV file under the persistent
 * data path. Marker rows record actions such as asset unloading, forced collection and resource
 * dumps. An optional coroutine repeats the unload, collect and dump cycle every ten minutes.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

namespace ClientLogic.NDebug.NMemMonitor {
	public class MemMonitor : MonoBehaviour {
		/// <summary>
		/// Set in Awake and cleared in OnDestroy, so it refers to the live component only while one
		/// exists.
		/// </summary>
		public static MemMonitor Inst = null;

		public Status status;
		/// <summary>
		/// Set to true after every Dump. Awake resets it so that the first sample, taken during
		/// setup, does not count as a change.
		/// </summary>
		public bool dirty = false;
		public bool pause = false;

		/// <summary>
		/// Holds Status values, which are structs, so each entry is a copy taken at append time and
		/// later samples do not alter it.
		/// </summary>
		public LinkedList<Status> history;

		public DateTime startTime = DateTime.Now;
		public bool AutoDump = false;
		bool UnloadUnusying = false;

		/// <summary>
		/// Samples per second taken by Update. Zero turns timed sampling off, which autoDump relies
		/// on.
		/// </summary>
		public int Samplerate = 2;

		public void Awake() {
			Inst = this;

			// init history
			history = new LinkedList<Status>();
			// Seeds the min/max of the charted ranges. The other ranges keep the struct default of
			// 0..0 and grow only through Range.Set.
			Status.systemMemAvailRange.Init(0, 1024);
			Status.gcTotalMemRange.Init(0, 1024);
			Status.unityAllocRange.Init(0, 1024);
			Status.totalAllocRange.Init(0, 1024);
			Status.textureCountRange.Init(0, 256);
			Status.textureMBRange.Init(0, 256);

			Dump();
			dirty = false;
		}

		public void OnDestroy() {
			Inst = null;
			history.Clear();
			history = null;

			StopAllCoroutines();
		}

		/// <summary>
		/// Starts far in the past so the first Update passes the interval check and samples at
		/// once.
		/// </summary>
		private float prevTime = -9999;
		public void Update() {
			if (0 == Samplerate) { return; }

			// With the default of 2, the interval is 0.5 seconds.
			float increments = 1.0f / Samplerate;
			if (Time.time - prevTime < increments) { return; }
			// The time is recorded before the pause check, so pausing skips samples without
			// building up a backlog.
			prevTime = Time.time;

			if (pause) { return; }

			Dump();
		}

		string title = "Avail,Managed,Unmanaged,sum,tex count,tex MB";
		/// <summary>
		/// Seven columns, a timestamp followed by six values, matching the header line written in
		/// UpdateHistory.
		/// </summary>
		string format = "{0},{1},{2},{3},{4},{5},{6}";
		StringBuilder sb = new StringBuilder();

		public struct Range {
			public int min;
			public int max;

			public void Init(int min, int max) {
				this.min = min;
				this.max = max;
			}
			/// <summary>
			/// Only widens the range and never narrows it. After Init(0, 1024), a value of 1500
			/// raises max to 1500, and min stays at 0 unless a negative value arrives.
			/// </summary>
			public void Set(int value) {
				min = Mathf.Min(value, min);
				max = Mathf.Max(value, max);
			}
		}

		/// <summary>
		/// The Range fields are static, so all Status instances share them. Each property setter
		/// stores its value and widens the matching range. Marker entries built with new Status()
		/// set only text, so they leave the ranges unchanged.
		/// </summary>
		public struct Status {
			public static Range systemMemTotalRange;
			public static Range systemMemAvailRange;
			public static Range systemMemThresholdRange;
			public static Range lowMemRange;
			public static Range androidHeapLimitRange;
			public static Range androidHeapMaxRange;
			public static Range androidHeapCurrentRange;
			public static Range androidNativeSizeRange;
			public static Range androidNativeAllocRange;
			public static Range unityMonoHeapRange;
			public static Range unityMonoAllocRange;
			public static Range unityReservedRange;
			public static Range unityAllocRange;
			public static Range totalAllocRange;
			public static Range gcTotalMemRange;
			public static Range textureCountRange;
			public static Range texturePixelsRange;
			public static Range textureMBRange;
			

			public string text;
			int _systemMemTotal;
			int _systemMemAvail;
			int _systemMemThreshold;
			int _lowMem;
			int _androidHeapLimit;
			int _androidHeapMax;
			int _androidHeapCurrent;
			int _androidNativeSize;
			int _androidNativeAlloc;
			int _unityMonoHeap;
			int _unityMonoAlloc;
			int _unityReserved;
			int _unityAlloc;
			int _gcTotalMem;
			int _textureCount;
			int _texturePixels;
			int _textureMB;
			int _totalAlloc;

			public int systemMemTotal {
				get { return _systemMemTotal; }
				set {
					_systemMemTotal = value;
					systemMemTotalRange.Set(value);
				}
			}
			public int systemMemAvail {
				get { return _systemMemAvail; }
				set {
					_systemMemAvail = value;
					systemMemAvailRange.Set(value);
				}
			}
			public int systemMemThreshold {
				get { return _systemMemThreshold; }
				set {
					_systemMemThreshold = value;
					systemMemThresholdRange.Set(value);
				}
			}

			public int lowMem {
				get { return _lowMem; }
				set {
					_lowMem = value;
					lowMemRange.Set(value);
				}
			}

			public int androidHeapLimit {
				get { return _androidHeapLimit; }
				set {
					_androidHeapLimit = value;
					androidHeapLimitRange.Set(value);
				}
			}

			public int androidHeapMax {
				get { return _androidHeapMax; }
				set {
					_androidHeapMax = value;
					androidHeapMaxRange.Set(value);
				}
			}

			public int androidHeapCurrent {
				get { return _androidHeapCurrent; }
				set {
					_androidHeapCurrent = value;
					androidHeapCurrentRange.Set(value);
				}
			}

			public int androidNativeSize {
				get { return _androidNativeSize; }
				set {
					_androidNativeSize = value;
					androidNativeSizeRange.Set(value);
				}
			}

			public int androidNativeAlloc {
				get { return _androidNativeAlloc; }
				set {
					_androidNativeAlloc = value;
					androidNativeAllocRange.Set(value);
				}
			}

			public int unityMonoHeap {
				get { return _unityMonoHeap; }
				set {
					_unityMonoHeap = value;
					unityMonoHeapRange.Set(value);
				}
			}

			public int unityMonoAlloc {
				get { return _unityMonoAlloc; }
				set {
					_unityMonoAlloc = value;
					unityMonoAllocRange.Set(value);
				}
			}

			public int unityReserved {
				get { return _unityReserved; }
				set {
					_unityReserved = value;
					unityReservedRange.Set(value);
				}
			}

			public int unityAlloc {
				get { return _unityAlloc; }
				set {
					_unityAlloc = value;
					unityAllocRange.Set(value);
				}
			}

			public int gcTotalMem {
				get { return _gcTotalMem; }
				set {
					_gcTotalMem = value;
					gcTotalMemRange.Set(value);
				}
			}

			public int textureCount {
				get { return _textureCount; }
				set {
					_textureCount = value;
					textureCountRange.Set(value);
				}
			}

			public int texturePixels {
				get { return _texturePixels; }
				set {
					_texturePixels = value;
					texturePixelsRange.Set(value);
				}
			}

			public int textureMB {
				get { return _textureMB; }
				set {
					_textureMB = value;
					textureMBRange.Set(value);
				}
			}

			public int totalAlloc {
				get { return _totalAlloc; }
				set {
					_totalAlloc = value;
					totalAllocRange.Set(value);
				}
			}
		}

		public void Dump() {
			// system
			if (Application.platform == RuntimePlatform.Android) {
				using(AndroidJavaClass jclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
					AndroidJavaObject currentActivity = jclass.GetStatic<AndroidJavaObject>("currentActivity");
					// Expects a space-separated string with at least nine integer fields.
					// int.Parse throws on a missing or non-numeric field.
					string memInfo = currentActivity.Call<string>("GetMemInfo");

					string[] infos = memInfo.Split(' ');
					status.systemMemTotal = int.Parse(infos[1]);
					status.systemMemAvail = int.Parse(infos[0]);
					status.systemMemThreshold = int.Parse(infos[2]);
					status.lowMem = int.Parse(infos[3]);
					status.androidHeapLimit = int.Parse(infos[4]);
					status.androidHeapMax = int.Parse(infos[5]);
					// Derived by subtracting field 6 from the heap max. A max of 256 and a field
					// value of 100 give 156.
					status.androidHeapCurrent = status.androidHeapMax - int.Parse(infos[6]);
					status.androidNativeSize = int.Parse(infos[7]);
					status.androidNativeAlloc = int.Parse(infos[8]);
				}
			}

			// unity
			float byteToMB = 1f/1024/1024;
			// Adding 0.5 before the int cast rounds to the nearest MB, so 1.6 MB becomes 2.
			status.unityMonoHeap = (int)(Profiler.GetMonoHeapSize() * byteToMB + 0.5f);
			status.unityMonoAlloc = (int)(Profiler.GetMonoUsedSize() * byteToMB + 0.5f);
			status.unityAlloc = (int)(Profiler.GetTotalAllocatedMemory() * byteToMB + 0.5f);
			status.unityReserved = (int)(Profiler.GetTotalReservedMemory() * byteToMB + 0.5f);

			// The cast happens before the divisions, so the result is truncated rather than
			// rounded.
			status.gcTotalMem = (int)System.GC.GetTotalMemory(false) / 1024/1024;
			status.totalAlloc = status.gcTotalMem + status.unityAlloc;

			float textureAlloc = 0;
			Texture2D[] textures = Resources.FindObjectsOfTypeAll<Texture2D>();
			for (int i = 0; i < textures.Length; i++) {
				Texture2D texture = textures[i];
				// Because of the /8f below, this value counts bits per pixel. Formats not listed
				// keep 16.
				int bytesPerPixels = 16;
				switch (texture.format) {
				case TextureFormat.Alpha8:
					bytesPerPixels = 8;
					break;
				case TextureFormat.ARGB4444:
					bytesPerPixels = 16;
					break;
				case TextureFormat.RGB24:
					bytesPerPixels = 24;
					break;
				case TextureFormat.RGBA32:
					bytesPerPixels = 32;
					break;
				case TextureFormat.ARGB32:
					bytesPerPixels = 32;
					break;
				case TextureFormat.RGB565:
					bytesPerPixels = 16;
					break;
				case TextureFormat.R16:
					bytesPerPixels = 16;
					break;
				case TextureFormat.DXT1:
					bytesPerPixels = 16;
					break;
				case TextureFormat.DXT5:
					bytesPerPixels = 8;
					break;
				case TextureFormat.RGBA4444:
					bytesPerPixels = 16;
					break;
				case TextureFormat.BGRA32:
					bytesPerPixels = 32;
					break;
				case TextureFormat.PVRTC_RGB2:
					bytesPerPixels = 2;
					break;
				case TextureFormat.PVRTC_RGBA2:
					bytesPerPixels = 2;
					break;
				case TextureFormat.PVRTC_RGB4:
					bytesPerPixels = 4;
					break;
				case TextureFormat.PVRTC_RGBA4:
					bytesPerPixels = 4;
					break;
				case TextureFormat.ETC_RGB4:
					bytesPerPixels = 4;
					break;
				case TextureFormat.ETC2_RGB:
					bytesPerPixels = 4;
					break;
				case TextureFormat.ETC2_RGBA1:
					bytesPerPixels = 5;
					break;
				case TextureFormat.ETC2_RGBA8:
					bytesPerPixels = 8;
					break;
				}
				// A 1024x1024 RGBA32 texture gives 1024*1024*32/8 = 4,194,304 bytes, which is 4
				// MB.
				textureAlloc += texture.width * texture.height * bytesPerPixels / 8f;
			}
			status.textureCount = textures.Length;
			status.textureMB = (int)(textureAlloc/1024/1024);

			dirty = true;
			UpdateHistory();
		}

		public bool ToggleAutoDump() {
			AutoDump = !AutoDump;
			if (AutoDump) {
				StartCoroutine(autoDump());
			} else {
				// Stops every coroutine running on this component, not only autoDump.
				StopAllCoroutines();
			}
			return AutoDump;
		}

		public IEnumerator autoDump() {
			// Turns off Update's sampling for the rest of the component's life. In this mode,
			// samples come only from the Dump calls inside the cycle.
			Samplerate = 0;
			while (true) {
				yield return new WaitForSeconds(600);
				DumpResources();
				UnloadUnused();
				yield return null;
				yield return null;

				// Polls once per frame until the unloadUnused coroutine clears the flag, so that
				// GC runs only after asset unloading has finished.
				while (true) {
					if (UnloadUnusying == true) {
						yield return null;
					} else {
						break;
					}
				}
				GC();
				// The second resource dump, five seconds after collection, gives an after-picture
				// to compare with the first.
				yield return new WaitForSeconds(5);
				DumpResources();
			}
		}

		public void UnloadUnused() {
			// Guard that keeps a second unload from starting while one is still pending.
			if (UnloadUnusying == true) {
				return;
			}
			StartCoroutine(unloadUnused());
		}

		public IEnumerator unloadUnused() {
			UnloadUnusying = true;

			// Takes a fresh sample first, so the marker row that follows comes right after current
			// figures.
			Dump();

			Status t = new Status();
			t.text = "Try UnloadUnusedAssets";
			history.AddLast(t);

			AsyncOperation async = Resources.UnloadUnusedAssets();

			yield return async;

			// Cleared only once the asynchronous unload has completed, which releases the waiting
			// loop in autoDump.
			UnloadUnusying = false;
		}

		public void GC() {
			Dump();

			Status t = new Status();
			t.text = "Try GC";
			history.AddLast(t);

			System.GC.Collect();
		}

		public void DumpResources() {
			Dump();

			Status t = new Status();
			t.text = "Try DumpResources";
			history.AddLast(t);

			ClientLogic.NDebug.DumpResources.Execute(string.Empty);

			// dump resources
			string memInfo = ResourceObserver.Dump();

			// Named from startTime, so every dump in one session overwrites the same file.
			string f = string.Format("{0} {1}", startTime.ToString("MMdd-HHmm-ss"), "Assetbundles.txt");
			PersistentData.Save2(f, memInfo);
		}

		private void UpdateHistory() {
			status.text = string.Format(format, DateTime.Now.ToString("MM/dd HH:mm.ss"),
				status.systemMemAvail,
				status.gcTotalMem,
				status.unityAlloc,
				status.totalAlloc,
				status.textureCount,
				status.textureMB);

			// Checked before appending, so timed samples keep the list at no more than 513
			// entries. Marker rows are added elsewhere without this check.
			if (512 < history.Count) {
				history.RemoveFirst();
			}
			history.AddLast(status);
			{
				sb.AppendLine("Time,Avail,GC_Total,UnityAlloc,TotalAlloc,TexCount,TexMB");
				// Walks from Last back to First, so the CSV lists the newest row first. The whole
				// file is rewritten on every sample.
				for (LinkedListNode<Status> it = history.Last; null != it; it = it.Previous) {
					sb.AppendLine(it.Value.text);
				}

				string f = string.Format("{0} {1}", startTime.ToString("MMdd-HHmm-ss"), "History.csv");
				PersistentData.Save2(f, sb.ToString());
				// Clears the shared builder so the next call starts from an empty buffer.
				sb.Length = 0;
			}
		}
	}
}
