/*
 * Static helpers for text wrapping, recursive child lookup, screen and sound fades, and array
 * search. Fade drives the FadeScreen and FadeSound singletons in opposite directions.
 */
using UnityEngine;
using System.Collections;
using System;

public class Utils {
	
	public enum States {In, Out};
	
	public Utils()
	{
		
	}

    /// <summary>
    /// Greedy wrap on single spaces: a word joins the current line if line length plus word plus
    /// one is within nrChar. For "aa bb cc" with nrChar 5 the result is "aa bb" and "cc". A first
    /// word longer than nrChar makes the list start with an empty string.
    /// </summary>
    public static ArrayList LineWrap(String input, int nrChar)
    {
        int newLines = 0;
        ArrayList textBlock = new ArrayList();
        String[] split = input.Split(' ');
        String n = String.Empty;
        for ( int i = 0; i < split.Length; i++ )
        {
            // The +1 counts a separating space even for the first word, which gets none.
            if ( n.Length + split[i].Length + 1 <= nrChar )
            {
                if ( i == 0 )
                {
                    n = split[i];
                }
                else
                {
                    n += " " + split[i];
                }
            }
            else
            {
                textBlock.Add( n );
                n = split[i];
                newLines++;
            }
        }
        textBlock.Add(n);
        return textBlock;
    }

    /// <summary>
    /// Character-by-character wrap that returns lines split on '\n', or null when the input is
    /// shorter than _charsPerLine. stuffLen counts characters on the current line and hasCut
    /// records a break since the last space.
    /// </summary>
    public static String[] LineWrap(string _str, int _charsPerLine, bool _forceWrap)
    {
        if (_str.Length < _charsPerLine)
        {
            Debug.Log("The string is shorter than the number of characters!");
            return null;
        }
        string lineWrap = string.Empty;
        string word = string.Empty;
        int count = 0;
        int stuffLen = 0;
        bool hasCut = false;
        while (count < _str.Length)
        {
            word += _str[count];
            stuffLen++;
            if (_str[count] == ' ')
            {
                lineWrap += word;
                word = string.Empty;
                hasCut = false;
            }
            else if (_str[count] == '\n')
            {
                lineWrap += word;
                word = string.Empty;
                stuffLen = 0;
            }
            // The first time the limit is hit, a break is placed before the unfinished word, which
            // carries over to the next line; if that line fills again before a space, the word
            // itself is broken only when _forceWrap is true.
            if (stuffLen >= _charsPerLine)
            {
                if (!hasCut)
                {
                    lineWrap += '\n';
                    stuffLen = word.Length;
                    hasCut = true;
                }
                else if (_forceWrap)
                {
                    lineWrap += word + '\n';
                    word = string.Empty;
                    hasCut = true;
                    stuffLen = 0;
                }
            }
            count++;
        }
        lineWrap += word;
        return lineWrap.Split(new char[] { '\n' });
    }

    /// <summary>
    /// Depth-first search: the direct-child lookup by Find runs before descending into each child
    /// in order, and the first match wins.
    /// </summary>
    public static Transform SearchForAChild(Transform target, String childName)
    {
        Transform child = target.Find(childName);
        if (child != null)
        {
            return child;
        }
        foreach (Transform tr in target)
        {
            child = SearchForAChild(tr,childName);
            if (child != null)
            {
                return child;
            }
        }
        return null;

    }

    /// <summary>
    /// Fades the screen and the sound in the given direction
    /// </summary>
    /// <param name="input">
    /// In fades the screen in and the sound out, Out fades the screen out and the sound in
    /// </param>
    public static void Fade(States input)
    {
		if (input == Utils.States.Out) {
			FadeScreen.Instance.FadeOut();
			FadeSound.Instance.FadeIn();
		} else if (input == States.In) {
			FadeScreen.Instance.FadeIn();
			FadeSound.Instance.FadeOut();
		}
	}
	
	/// <summary>
	/// Linear search that returns the first index where the element compares equal to item, or -1
	/// if none does.
	/// </summary>
	public static int indexOfGameObject(GameObject[] array, GameObject item)
	{
		for(int i = 0; i != array.Length; i++)
		{
			if(array[i] == item)
			{
				return i;
			}
		}
		return -1;
	}
}
