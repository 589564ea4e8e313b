// Stand-in for Prime31.Utils: logObject writes an object (each element of a list) to the log.
using System.Collections;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			IEnumerable list = obj as IEnumerable;
			if (list == null || obj is string)
			{
				UnityEngine.Debug.Log(obj);
				return;
			}
			foreach (object item in list)
			{
				UnityEngine.Debug.Log(item);
			}
		}
	}
}
