/*
 * Shows progress text in a box and writes Collector contents to timestamped log files in the
 * application folder. Each written line holds the first three values of an entry, tab-separated,
 * followed by the remaining values joined with commas.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System;

namespace Quadaro
{
	static class Log
	{
		public static void Update(ref TextBox Box, string Text)
		{
			UI.UpdateText(ref Box, Text, true, true);
			UI.ScrollText(ref Box);
		}
		public static void WriteItem(string Title, ref Dictionary<string, ArrayList> Collector)
		{
			// The timestamp has second resolution, and StreamWriter overwrites an existing file,
			// so two calls in one second replace each other.
			TextWriter Writer = new StreamWriter(Application.StartupPath + @"\" + Title + "_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".log");
			foreach(KeyValuePair<string, ArrayList> KeyVal in Collector)
			{
				// Skips entries with four values or fewer; an entry of five writes two joined
				// values.
				if(KeyVal.Value.Count <= 4) { continue; }
				String[] All;
				string Line;
				All = new String[KeyVal.Value.Count - 3];
				// ArrayList.CopyTo into a string array needs every copied value to be a string.
				KeyVal.Value.CopyTo(3, All, 0, All.Length);
				Line = KeyVal.Value[0] + "\t\t" 
					+ KeyVal.Value[1] + "\t\t" 
					+ KeyVal.Value[2] + "\t\t" 
					+ String.Join(", ", All);
				Writer.WriteLine(Line);
			}
			Writer.Close();
		}
		public static void WriteFind(string Title, string Item, ref Dictionary<string, ArrayList> Collector)
		{
			TextWriter Writer = new StreamWriter(Application.StartupPath + @"\" + Title + "_" + Item.Replace(' ', '_') + "_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".log");
			foreach(KeyValuePair<string, ArrayList> KeyVal in Collector)
			{
				String[] All;
				string Line;
				// Every entry needs at least three values; with exactly three, the joined part is
				// empty.
				All = new String[KeyVal.Value.Count - 3];
				KeyVal.Value.CopyTo(3, All, 0, All.Length);
				Line = KeyVal.Value[0] + "\t\t" 
					+ KeyVal.Value[1] + "\t\t" 
					+ KeyVal.Value[2] + "\t\t" 
					+ String.Join(", ", All);
				Writer.WriteLine(Line);
			}
			Writer.Close();
		}
	}
}
