/*
 * Writes text files under Unity's persistent data path. Save prefixes the file name with the
 * current timestamp, while Save2 uses the name as given, so repeated Save2 calls with one name
 * overwrite that file.
 */
using System.IO;
using UnityEngine;

namespace ClientLogic.NDebug {
	public static class PersistentData {
		public static void Save(string filename, string text) {
			System.DateTime now = System.DateTime.Now;
			string file = string.Format("{0}/{1} {2}", Application.persistentDataPath, now.ToString("MMdd-HHmm-ss"), filename);
			File.WriteAllText(file, text);
		}

		public static void Save2(string filename, string text) {
			string file = string.Format("{0}/{1}", Application.persistentDataPath, filename);
			File.WriteAllText(file, text);
		}
	}
}
