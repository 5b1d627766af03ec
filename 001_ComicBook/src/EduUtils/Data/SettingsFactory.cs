/*
 * Hands out one shared GameSettings, created on the first read of Settings and reused after that.
 */
namespace EduUtils.Data
{
	/// <summary>Gives the app's settings.</summary>
	public static class SettingsFactory
	{
		static GameSettings settings;

		public static GameSettings Settings {
			get {
				if (settings == null) settings = new GameSettings();
				return settings;
			}
		}
	}
}
