namespace Swift.Infra.IO.Text {
	/// <summary>
	/// The one text encoding of the infrastructure (UTF-8): strings in packets, tables and packs.
	/// </summary>
	public static class Encoding {
		public static byte[] GetBytes(string value) {
			return System.Text.Encoding.UTF8.GetBytes(value);
		}

		public static string GetString(byte[] bytes, int index, int count) {
			return System.Text.Encoding.UTF8.GetString(bytes, index, count);
		}
	}
}
