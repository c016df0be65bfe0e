/*
 * Locates server data folders under the shared static ServerPath and classifies names. The
 * parameterless registry and selection helpers forward to overloads with the fixed name
 * "ServerPath". Each existence check and file listing appends backslash-separated parts to
 * ServerPath, so it must be assigned first.
 */
using Microsoft.Win32;
using System.Windows.Forms;
using System.IO;
using System;

namespace Quadaro
{
	static partial class Folder
	{
		public static void RegistryOpen(ref TextBox Box)
		{
			Folder.RegistryOpen(ref Box, "ServerPath");
		}
		public static void RegistrySave(string Value)
		{
			Folder.RegistrySave(Value, "ServerPath");
		}
		public static void RegistrySave(string Value, string Name)
		{
			Regedit.Save(Name, Value);
		}
		
		public static void Select(ref TextBox Box)
		{
			Select(ref Box, false, "ServerPath");
		}
		
		public static bool Server()
		{
			return Directory.Exists(Folder.ServerPath);
		}
		
		public static bool Dataserver()
		{
			return Directory.Exists(Folder.ServerPath + @"\dataserver");
		}
		public static bool Dataserver(string Dir)
		{
			return Directory.Exists(Folder.ServerPath + @"\dataserver\" + Dir);
		}
		public static bool Dataserver(string Dir, int Count)
		{
			return Directory.Exists(Folder.ServerPath + @"\dataserver\" + Dir + @"\" + Count);
		}
		
		public static string[] Characters(int Count)
		{
			return Directory.GetFiles(ServerPath + @"\dataserver\userdata\" + Count, "*.dat");
		}
		public static string[] Warehouses(int Count)
		{
			return Directory.GetFiles(ServerPath + @"\dataserver\warehouse\" + Count, "*.war");
		}
		
		/// <summary>
		/// Sums the character codes of the upper-cased input and keeps the remainder mod 256; for
		/// "ab" this is 65 + 66 = 131.
		/// </summary>
		public static int Number(string Input)
		{
			int Output = 0;
			Input = Input.ToUpper();
			for(int Index = 0; Index < Input.Length; Index++)
			{
				Output += Input[Index];
			}
			return Output % 256;
		}
		
		/// <summary>
		/// Accepts COM or LPT plus one digit, exactly PRN, or anything whose first three letters
		/// are CON, so "lpt1" and "CONFIG" give true and "PRN1" gives false.
		/// </summary>
		public static bool Pound(string Input)
		{
			if(Input.Length < 3)
			{
				return false;
			}
			string Start = Input.Substring(0, 3).ToUpperInvariant();
			if(Input.Length == 4 && Input[3] >= '0' && Input[3] <= '9')
			{
				if(Start == "COM" || Start == "LPT")
				{
					return true;
				}
			}
			if(Input.Length == 3 && Start == "PRN")
			{
				return true;
			}
			return Start == "CON";
		}
		
		/// <summary>
		/// Directory.Exists is false for an empty path, so Server() stays false until this is
		/// assigned.
		/// </summary>
		public static string ServerPath = "";
	}
}
