/*
 * Holds static song tables as four parallel arrays, where one index gives a song's key, artist,
 * display title and description.
 */
using UnityEngine;

[System.Serializable]
public class MusicData : MonoBehaviour
{
	/// <summary>
	/// All four arrays hold nine entries, so adding a song means adding to each array at the same
	/// position.
	/// </summary>
	public static string[] song = {
		"gangnam",
		"gentleman",
		"party rock anthem",
		"the fox",
		"la la brazil",
		"mr mr",
		"do you love me",
		"applause",
		"artpop"
	};
	
	public static string[] song_artist = {
		"PSY",
		"PSY",
		"LMFAO",
		"Ylvis",
		"Shakira",
		"SNSD",
		"2NE1",
		"Lady Gaga",
		"Lady Gaga"
	};

	public static string[] song_name ={
		"Gangnam Style",
		"Gentleman",
		"Party Rock Anthem",
		"The Fox",
		"La La La Brazil",
		"Mr. Mr.",
		"Do You Love Me",
		"Applause",
		"Artpop"
	};
	
	public static string[] song_desc ={
		"",
		"",
		"Inst. by A-Dream",
		"Inst. by A-Dream",
		"Inst. by A-Dream",
		"Inst. by A-Dream",
		"Inst. by A-Dream",
		"Inst. by A-Dream",
		"Inst. by A-Dream"
	};
}
