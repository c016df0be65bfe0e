/*
 * Enables visual styles and runs the Table form on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace Table
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new Table());
		}
	}
}
