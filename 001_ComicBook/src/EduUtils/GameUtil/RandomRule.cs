namespace EduUtils.GameUtil
{
	using System.Collections;

	/// <summary>
	/// The numbers a Randomizer may no longer give: its blocks. Each number drawn is blocked, and a
	/// caller may block more; Reset frees them all.
	/// </summary>
	public class RandomRule
	{
		readonly int min, max;

		/// <summary>The blocked numbers, in the order they were blocked.</summary>
		public readonly ArrayList blocks = new ArrayList();

		public RandomRule(int min, int max)
		{
			this.min = System.Math.Min(min, max);
			this.max = System.Math.Max(min, max);
		}

		public bool hasNumbersLeft()
		{
			for (int n = min; n <= max; n++) if (!blocks.Contains(n)) return true;
			return false;
		}

		/// <summary>The number blocked last (the last one drawn, unless a block was added since).</summary>
		public int getLastBlock() { return (int)blocks[blocks.Count - 1]; }

		public void addBlock(int number) { blocks.Add(number); }

		public void Reset() { blocks.Clear(); }
	}
}
