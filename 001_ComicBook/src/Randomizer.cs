/*
 * Draws integers from min to max inclusive without repeats, retrying each draw until it is not in
 * asked. RandomRule decides when no numbers are left. getRandom(true) skips that bookkeeping, and
 * getSemi only avoids the last number. reset hands the clearing to the rule and restores the
 * count. normalizeFloat is a separate helper that turns a float into an integer with a fixed
 * number of decimal digits.
 */
using System;
using UnityEngine;
using System.Collections;
using EduUtils.GameUtil;
	

public class Randomizer {
		private System.Random r=new System.Random();
		private int min;
		private int max;
		private int _nrLeft;
		private int _lastNumber=-999999;
		public ArrayList asked=new ArrayList();
		/// <summary>The numbers drawn or blocked: no number of it is drawn again until it is reset.</summary>
		public RandomRule randomRule;
	
	public Randomizer(int _min, int _max) {	
		min=_min;
		max=_max;
		// This is the count of values in the range; for example, 3 to 7 gives 5.
		_nrLeft=Mathf.Abs(max-min)+1;
		randomRule=new RandomRule(min, max);
		// asked is the same list object as the rule's blocks, so numbers added here are seen by
		// the rule.
		asked=randomRule.blocks;
	}

	/// <summary>Every caller passes autoReset false: it draws as the plain constructor does.</summary>
	public Randomizer(int _min, int _max, bool autoReset) : this(_min, _max) { }

	/// <summary>Draws the indexes of the array's items.</summary>
	public Randomizer(Array items) : this(0, items.Length-1) { }

	public Randomizer(Array items, bool autoReset) : this(0, items.Length-1, autoReset) { }
	
	public int minimum {
		get { return min; }
	}
	
	public int maximum {
		get { return max; }
	}
	
	public int nrLeft {
		get { return _nrLeft; }	
	}
	
	public int lastNumber {
		get { return _lastNumber; }	
	}
	
	public int getRandom() {
			if (randomRule.hasNumbersLeft()) {
					int k=randomNr(min, max);
					// Redraws until k is not in asked; an unused value exists while the rule has
					// numbers left.
					k=checkIfRandom(k, asked);
					asked.Add(k);
					_lastNumber=k;
					_nrLeft--;
					return k;
			}
			else 		
			{
					throw new Exception("You have generated all numbers between min and max, call reset if you want to begin again.(" + min +"," + max + ")");
			}
	}
	
	public int getRandom(bool dontCheck) {
			if (randomRule.hasNumbersLeft() || dontCheck) {
					int k=randomNr(min, max);
					if (!dontCheck) {
						k=checkIfRandom(k, asked);
						asked.Add(k);
						_nrLeft--;
					}
					_lastNumber=k;		
					return k;
			}
			else 		
			{
					throw new Exception("You have generated all numbers between min and max, call reset if you want to begin again.");
			}
	}
	
	
	public int getSemi() {
			int k=randomNr(min, max);
			// The value -999999 means nothing has been drawn yet, so the first call accepts any
			// value.
			if (_lastNumber!=-999999) {
				while (k==_lastNumber)
					k=randomNr(min, max);
			}
			_lastNumber=k;
			return k;
	}
	
	public void reset() {
		randomRule.Reset();
		_nrLeft=Mathf.Abs(max-min)+1;
	}
	
	private int checkIfRandom(int toCheck, ArrayList array) {
	if (array.Count==0)
		return toCheck;
	
	while (array.LastIndexOf(toCheck)!=-1) {		
		toCheck=randomNr(min, max);
	}
	return toCheck;
	}
	
	
	protected int randomNr(int Lowerbound, int Upperbound) { 
 		float randresult; 
 		float range = Upperbound-Lowerbound; 
		// NextDouble is scaled to the range and rounded, so each end gets half the weight of an
		// inner value. For example, with 0 to 2 the result is 0 when NextDouble is under 0.25, 2
		// above 0.75, and 1 in between.
		randresult = range * (float)r.NextDouble() + Lowerbound; 
 		randresult = Mathf.Round(randresult); 
		return (int)randresult;
	}
	
		/// <summary>
		/// Joins the integer digits with the decimal digits, padded with zeros or cut (not rounded)
		/// to the given count. For example, 3.14159 with 2 gives 314, and 5 with 2 becomes "5","0",
		/// is padded, and gives 500.
		/// </summary>
		public static int normalizeFloat(float initialValue, int decimals) {
			string[] newValue=initialValue.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
			
			int normDecimals;
			try {
				normDecimals=newValue[1].Length;
			} catch { 
				normDecimals=1;
				newValue=new string[] {newValue[0],"0"};
			}
			
			if (normDecimals==decimals) 
				return int.Parse(newValue[0]+newValue[1]);
			
			if (normDecimals<decimals) {
				for (;normDecimals<decimals;normDecimals++) {
					newValue[1]+="0";
				}
			} else {				
				normDecimals=decimals;
				newValue[1]=newValue[1].Substring(0,normDecimals);
			}
			
			return int.Parse(newValue[0]+newValue[1]);
		}

}
