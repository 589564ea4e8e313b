// Stand-in of the Unity engine for running the scripts here: Handheld; a movie is only logged.
namespace UnityEngine {

	public static class Handheld {
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) {
			Debug.Log("PlayFullScreenMovie: " + path);
			return true;
		}
	}

}
