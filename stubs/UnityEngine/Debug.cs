// Stand-in of the Unity engine for running the scripts here: Debug, whose lines go to the console
// and to Host.Log.
namespace UnityEngine {

	public static class Debug {
		public static void Log(object message) { Write(message); }
		public static void Log(object message, Object context) { Write(message); }
		public static void LogWarning(object message) { Write(message); }
		public static void LogWarning(object message, Object context) { Write(message); }
		public static void LogError(object message) { Write(message); }
		public static void LogError(object message, Object context) { Write(message); }

		static void Write(object message) {
			string line = message == null ? "Null" : message.ToString();
			Host.log.Add(line);
			System.Console.WriteLine(line);
		}
	}

}
