/*
 * Holds a fixed table of twelve achievements, read by index through Achieve_Data. Cash writes the
 * stored "Coins" count into cashText. IsTierComplete checks the flags "Achievement0" to
 * "Achievement2". When all three equal 1 and another tier remains, it raises "TierNo", clears the
 * three flags and has each child AchievementData reinitialise itself. All progress lives in
 * PlayerPrefs; the class itself keeps no state between calls.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RVP
{
	//holds the achievements, three to a tier; its entries are its children "0", "1" and "2"
	public class AchievementManager : MonoBehaviour
	{
		public class Achievement
		{
			public string statement_;
			public int reward_;
			public string playerPref_;
			public int achievementValue;

			public Achievement (string statement, int reward, string playerPref, int value)
			{
				statement_ = statement;
				reward_ = reward;
				playerPref_ = playerPref;
				achievementValue = value;
			}
		}

		/// <summary>
		/// Twelve entries make four tiers of three.
		/// </summary>
		static readonly Achievement[] achievements = {
			new Achievement ("Play 3 levels", 500, "LevelsPlayedCount", 3),
			new Achievement ("Play free mode", 250, "FreeMode", 1),
			new Achievement ("Clear an easy destruction mission", 500, "DestructionEasy", 1),
			new Achievement ("Restart a level", 250, "LevelRestarted", 1),
			new Achievement ("Play stunt mode 3 times", 750, "StuntMode", 3),
			new Achievement ("Clear an easy speed trap", 500, "SpeedTrapEasy", 1),
			new Achievement ("Rate the game", 1000, "RateGame", 1),
			new Achievement ("Like us on Facebook", 1000, "LikeFacebook", 1),
			new Achievement ("Clear a medium destruction mission", 1000, "DestructionMedium", 1),
			new Achievement ("Clear a medium speed trap", 1000, "SpeedTrapMedium", 1),
			new Achievement ("Clear a hard destruction mission", 2000, "DestructionHard", 1),
			new Achievement ("Clear a hard speed trap", 2000, "SpeedTrapHard", 1)
		};

		public Text cashText;

		public Achievement Achieve_Data (int index)
		{
			// An index outside 0 to 11 throws.
			return achievements [index];
		}

		//method used to show the current coins
		public void Cash ()
		{
			cashText.text = PlayerPrefs.GetInt ("Coins", 0).ToString ();
		}

		//when the tier's three entries are collected and a tier follows, the entries show the next tier
		public void IsTierComplete ()
		{
			for (int i = 0; i < 3; i++) {
				// A missing key reads as 0, so an unset flag counts as not collected.
				if (PlayerPrefs.GetInt ("Achievement" + i) != 1) {
					return;
				}
			}
			// This guards the last tier. With TierNo 2, 3 × 3 = 9 is below 12 and the tier
			// advances to 3. With TierNo 3, 3 × 4 = 12 stops here, and the last tier stays shown.
			if (3 * (PlayerPrefs.GetInt ("TierNo") + 1) >= achievements.Length) {
				return;
			}
			PlayerPrefs.SetInt ("TierNo", PlayerPrefs.GetInt ("TierNo") + 1);
			for (int i = 0; i < 3; i++) {
				// Each flag is cleared before its entry's InitValues runs.
				PlayerPrefs.SetInt ("Achievement" + i, 0);
				transform.GetChild (i).GetComponent<AchievementData> ().InitValues ();
			}
		}
	}
}
