/*
 * Builds a message as a string dictionary seeded with "t" and encodes it as JSON followed by a
 * newline.
 */
using System.Collections.Generic;
using OldPrime31;

public class Packet
{
    private Dictionary<string, string> dict;

    public Packet(string tip)
    {
		dict = new Dictionary<string, string>();
		dict.Add("t", tip);
    }

    public void Set(string key, string value)
    {
		// Dictionary.Add throws on a key already present, including "t", so each key is set once.
		dict.Add(key, value);
    }

    public string ToJson()
    {
		return Json.jsonEncode(dict) + "\n";
    }
}
