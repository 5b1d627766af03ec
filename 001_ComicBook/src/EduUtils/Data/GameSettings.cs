namespace EduUtils.Data
{
	using UnityEngine;

	/// <summary>The app's settings.</summary>
	public class GameSettings
	{
		/// <summary>Whether the intro has been played; kept across runs (PlayerPrefs).</summary>
		public bool playedIntro {
			get { return PlayerPrefs.GetInt("playedIntro", 0) == 1; }
			set { PlayerPrefs.SetInt("playedIntro", value ? 1 : 0); }
		}

		/// <summary>Whether the full version is owned; no purchase is made here, so it is false.</summary>
		public bool OwnsFullVersion { get; set; }
	}
}
