/*
 * Stand-in for the Unity engine's assets: Resources.Load finds Resources/<path>.png, .wav or .ttf
 * beside the program and makes a Texture2D (decoded by StbImageSharp), an AudioClip (its length read
 * by NAudio) or a Font; like the engine, a path loaded again gives the same object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NAudio.Wave;
using StbImageSharp;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) {
			if (loaded.TryGetValue(path, out Object found)) return found;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".png")) found = new Texture2D(ImageResult.FromMemory(File.ReadAllBytes(file + ".png"), ColorComponents.RedGreenBlueAlpha));
			else if (File.Exists(file + ".wav")) found = new AudioClip(file + ".wav");
			else if (File.Exists(file + ".ttf")) found = new Font();
			else return null;
			found.name = Path.GetFileName(path);
			return loaded[path] = found;
		}
	}

	public class Texture2D : Object
	{
		ImageResult image;
		internal Texture2D(ImageResult image) { this.image = image; }

		public int width => image.Width;
		public int height => image.Height;

		/// <summary>The pixel at x, y counted from the bottom left, as the engine counts.</summary>
		public Color GetPixel(int x, int y) {
			int i = ((height - 1 - y) * width + x) * 4;
			byte[] d = image.Data;
			return new Color(d[i] / 255f, d[i + 1] / 255f, d[i + 2] / 255f, d[i + 3] / 255f);
		}
	}

	public class AudioClip : Object
	{
		public float length;

		internal AudioClip(string file) {
			using (WaveFileReader reader = new WaveFileReader(file)) length = (float)reader.TotalTime.TotalSeconds;
		}
	}

	public class Font : Object { }
}
