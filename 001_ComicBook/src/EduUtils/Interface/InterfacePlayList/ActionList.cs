namespace EduUtils.Interface.InterfacePlayList
{
	using System;
	using System.IO;
	using System.Linq;
	using UnityEngine;

	/// <summary>
	/// The chapters' play lists, read from PlayList/Chapters.txt beside the program: a chapter a line,
	/// its scenes in order, separated by spaces.
	/// </summary>
	public static class ActionList
	{
		static Chapter[] chapters;

		/// <summary>The chapter chosen last, from 0.</summary>
		public static int currentChapterIndex;

		public static Chapter currentChapter { get { return Chapters[currentChapterIndex]; } }

		static Chapter[] Chapters {
			get {
				if (chapters == null) {
					chapters = File.ReadAllLines(Path.Combine(Application.dataPath, "PlayList", "Chapters.txt"))
						.Where(line => line.Trim().Length > 0)
						.Select(line => new Chapter(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)))
						.ToArray();
				}
				return chapters;
			}
		}
	}
}
