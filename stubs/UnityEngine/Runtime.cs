/*
 * Stand-in for the Unity engine's runtime services: screen size, time, input, application and random
 * numbers. The player sets the screen, advances the time and feeds the input of each frame, and reads
 * which level was asked for and whether the game quit.
 */
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 480;
		public static int height = 320;
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = 1 / 60f;
	}

	public enum KeyCode { Space, Escape }

	public enum TouchPhase { Began, Ended }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static KeyCode? keyDown, keyUp;
		public static bool mouseDown;
		public static Touch[] touches = new Touch[0];

		public static bool GetKeyDown(KeyCode key) => keyDown == key;
		public static bool GetKeyUp(KeyCode key) => keyUp == key;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
	}

	public static class Application
	{
		public static bool isEditor;
		public static string levelToLoad;
		public static bool quitting;

		public static void LoadLevel(string name) => levelToLoad = name;
		public static void Quit() => quitting = true;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}
}
