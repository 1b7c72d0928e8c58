// The host's commands: what a person's taps, swipes and waits do to the running game.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Commands
{
	/// <summary>
	/// Parses with the invariant culture, so "0.5" reads the same under any locale and "0,5" throws
	/// a FormatException.
	/// </summary>
	static float F(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	public static string Run(string line)
	{
		// Splitting on spaces with empty entries dropped makes "send  Menu   BtnSingle" three
		// tokens; each case then reads its arguments by position without checking the count.
		string[] a = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0)
			return "";
		switch (a[0])
		{
			case "wait":
				Engine.Wait(F(a[1]));
				return "";
			case "send":
				GameObject target = Engine.Find(a[1]);
				if (target == null)
					return "no object " + a[1];
				// Tokens after the method name are rejoined with single spaces, so "send Purchase
				// BuyPack @mp100000" gives arg "@mp100000"; with only three tokens arg stays null
				// and the message goes without an argument.
				string arg = a.Length > 3 ? string.Join(" ", a, 3, a.Length - 3) : null;
				// A leading "@" sends whatever Engine.Find returns for the rest of the text, not
				// the string itself.
				if (arg == null)
					target.SendMessage(a[2]);
				else if (arg.StartsWith("@"))
					target.SendMessage(a[2], Engine.Find(arg.Substring(1)));
				else
					target.SendMessage(a[2], arg);
				// Engine.Frame follows each command that changes objects or sends messages; wait
				// and swipe return without calling it here.
				Engine.Frame();
				return "";
			case "type":
				GameObject field = Engine.Find(a[1]);
				if (field == null || field.GetComponent<UILabel>() == null)
					return "no label " + a[1];
				// "type Name" with no text sets the label to an empty string, since Join is given
				// a count of zero.
				field.GetComponent<UILabel>().text = string.Join(" ", a, 2, a.Length - 2);
				Engine.Frame();
				return "";
			case "swipe":
				Engine.Swipe(new Vector2(F(a[1]), F(a[2])), new Vector2(F(a[3]), F(a[4])));
				return "";
			case "collide":
				Engine.Collide(Engine.Find(a[1]), a[2], F(a[3]));
				Engine.Frame();
				return "";
			case "trigger":
				Engine.Trigger(Engine.Find(a[1]), a[2]);
				Engine.Frame();
				return "";
			case "screen":
				return Screen();
		}
		// quit appears in the list but never reaches Run, because Program's input loop stops on it
		// first.
		return "unknown command: " + a[0] + " (wait, send, type, swipe, collide, trigger, screen, quit)";
	}

	static string PathOf(Transform t)
	{
		// Recurses up to the root, so a Score label under Board under Game under GUI prints as
		// "GUI/Game/Board/Score".
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	static bool Shown(Transform t)
	{
		// A null transform means the walk has passed the root, so an object counts as shown unless
		// it or an ancestor has zero scale, as a closed popup does.
		return t == null || (t.localScale != Vector3.zero && Shown(t.parent));
	}

	// Each active label's text, each active sprite's name and fill, the message box when one shows.
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder("scene " + Application.loadedLevelName + "\n");
		foreach (GameObject go in Engine.Objects())
		{
			if (!go.activeInHierarchy || !Shown(go.transform))
				continue;
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && !string.IsNullOrEmpty(label.text))
				sb.Append(PathOf(go.transform)).Append(": ").Append(label.text.Replace("\n", " ")).Append('\n');
			UISprite sprite = go.GetComponent<UISprite>();
			// A sprite is listed when it has a name or a fill below 1, e.g. "Loading/Foreground
			// [bar fill 0.00]".
			if (sprite != null && (!string.IsNullOrEmpty(sprite.spriteName) || sprite.fillAmount < 1f))
				sb.Append(PathOf(go.transform)).Append(" [").Append(sprite.spriteName).Append(sprite.fillAmount < 1f ? " fill " + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "").Append("]\n");
		}
		if (MessageBox.messageType != MessageBoxType.None)
			sb.Append("message box open: ").Append(MessageBox.messageType).Append('\n');
		// Dropping the final newline keeps the output from ending in a blank line; with nothing
		// listed, only the scene line remains.
		return sb.ToString().TrimEnd('\n');
	}
}
