// Stand-in for TWordFilter (a profanity filter of unknown origin): a small working filter that
// stars every listed word, whatever its case, over the word list it was given (one word a line).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

public class TWordFilter
{
	readonly List<string> words = new List<string>();
	Action<string> finished;

	public void setFinishedFunc(Action<string> finished) => this.finished = finished;

	public void parseString(string wordFileText)
	{
		words.Clear();
		words.AddRange(wordFileText.Split('\n', '\r').Select(w => w.Trim()).Where(w => w.Length > 0 && !w.StartsWith("#")));
		words.Sort((a, b) => b.Length.CompareTo(a.Length));
	}

	public string cleanString(string s)
	{
		foreach (string w in words)
			s = Regex.Replace(s, Regex.Escape(w), m => new string('*', m.Length), RegexOptions.IgnoreCase);
		finished?.Invoke(s);
		return s;
	}
}
