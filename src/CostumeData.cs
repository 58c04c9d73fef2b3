/*
 * Holds static team data: a list of team names and a list of flags that match them by index.
 */
using UnityEngine;

[System.Serializable]
public class CostumeData : MonoBehaviour
{
	public static string[] teams = {
		"Argentina",
		"Brazil", 
		"France", 
		"Germany", 
		"Italy",
		"Netherland", 
		"Spain", 
		"Nigeria",
		"Chile",
		"Uruguay",
		"Croatia",
		"Mexico",
		"Cameroon",
		"Portugal",
		"Japan",
		"England",
		"Ghana",
		"South Korea",
		"Honduras",
		"Cote D'Ivoire"
	};
	
	/// <summary>
	/// Twenty entries in the same order as teams; both arrays must stay the same length.
	/// </summary>
	public static bool[] same_skin = {
		true, 
		true, 
		false, 
		true, 
		false, 
		true, 
		true, 
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		false,
		true,
		true,
		false
	
	};
}
