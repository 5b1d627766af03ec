namespace EduUtils.Interface.InterfacePlayList
{
	using EduUtils.Interface.Navigation;

	/// <summary>A chapter's scenes, played one after another.</summary>
	public class Chapter
	{
		readonly string[] items;
		int current = -1;

		public Chapter(string[] items)
		{
			this.items = items;
		}

		/// <summary>
		/// Starts the chapter at its first scene, or (next) goes on to its next one; after the last,
		/// back to the Interface.
		/// </summary>
		public void ProccessAction(bool next = false)
		{
			current = next ? current + 1 : 0;
			Navigator.getInstance().LoadLevel(current < items.Length ? items[current] : "Interface");
		}
	}
}
