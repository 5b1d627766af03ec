namespace EduUtils.Interface
{
	/// <summary>The licence check of the app's launch.</summary>
	public static class Security
	{
		/// <summary>Whether the check has been made; nothing here makes it, so it stays false.</summary>
		public static bool alreadyChecked;
	}
}
