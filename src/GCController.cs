/*
 * Starts authentication of the local user through Unity's Social API when the component starts,
 * and maps numeric achievement ids to string achievement identifiers.
 */
using UnityEngine; 
using System . Collections;
using System;

public class GCController : MonoBehaviour
{
	// Use this for initialization
	private void Start ()
	{
		Debug.Log ("GameCenter!");
		Authenticate();
	}
	
	private static Action<bool> LoginCallback;

	private void Authenticate()
	{  
		// The empty callback ignores whether authentication succeeded.
		Social.localUser.Authenticate(success => {});
	}

	public static void UnlockAchievement(int achievementId)
	{
	}
    
	/// <summary>
	/// Ids are grouped by hundreds: 1–12, then 201–208 under the germany comment with no case for
	/// 202, then 301–306 under the usa comment. Any id without a case, such as 0 or 202, falls
	/// through to string.Empty.
	/// </summary>
	public static string GetGameCenterId(int achievementId)
	{
		switch (achievementId) {
		case 1:
			return "tankdesigner";
		case 2:
			return "battletested";
		case 3:
			return "exchangeofexperience";
		case 4:
			return "novicedesigner";
		case 5:
			return "winningweapon";
		case 6:
			return "advanceddesigner";
		case 7:
			return "reconbyfire";
		case 8:
			return "victoryday";
		case 9:
			return "knowhow";
		case 10:
			return "steelwall";
		case 11:
			return "wolfpack";
		case 12:
			return "engineeringofficerussr";

			// germany
		case 201:
			return "beastslayer";
		case 203:
			return "shoottokill";
		case 204:
			return "massproduction";
		case 205:
			return "historyexpert";
		case 206:
			return "highcaliber";
		case 207:
			return "invulnerable";
		case 208:
			return "engineeringofficergermany";

			// usa
		case 301:
			return "engineeringofficerusa";
		case 302:
			return "bigguns";
		case 303:
			return "wolverine";
		case 304:
			return "novicedesignerusa";
		case 305:
			return "advanceddesignerusa";
		case 306:
			return "westernfront";
		default:
			return string.Empty;
		}
	}
}
