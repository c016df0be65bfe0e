/*
 * Pulls item entries out of a character's data in Content and adds them to Collector. A record
 * count and total size are read at the fixed Header offset, and the block that follows is walked
 * record by record. Each record must pass a chain of tag checks; any mismatch drops that record
 * only. A passing record yields an ID, an Amount and sometimes a Save value. These go through
 * Exclude.Item and Dico.Add, and the return value counts the records Dico.Add accepted.
 */
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System;

namespace Quadaro
{
	static class Inventory
	{
		public static int Parse(string Character, string Content, ref Dictionary<string, ArrayList> Collector)
		{
			UInt32 Count, TotalSize, Pos, Save;
			UInt32 SizeA, SizeD, Index, RecordStart, DataSize;
			UInt32 Amount, Length, Mark, Next;
			UInt32 Tag, Fixed, Kind;
			string ID;
			string Block;
			int Result = 0;
			const UInt32 Header = 1764;
			const UInt32 Default = 132;
			const UInt32 TagID = 0x86;
			const UInt32 TagWear = 0x87;
			const UInt32 TagList = 0x8a;
			const UInt32 TagBuffer = 0x83;
			const UInt32 TagFixed = 0x82;
			const UInt32 TagSave = 0x84;
			const UInt32 TagLock = 0x85;
			const UInt32 TagUnknown8B = 0x8B;

			Count = Hexadecimal.HexExtract32(Content, Header, 4);
			TotalSize = Hexadecimal.HexExtract32(Content, Header + 8, 4);
			// Count is unsigned, so this only stops on zero.
			if(Count <= 0)
			{
				return 0;
			}
			Block = Hexadecimal.HexSubstring(Content, Header + 12, TotalSize);
			RecordStart = 0;
			// RecordStart moves forward by each record's declared size. Any record can be skipped
			// with continue, and the next record still starts at the right place.
			for(UInt32 Idx = 0; Idx < Count; Idx++)
			{
				Amount = 0;
				Save = 0;
				ID = "";
				Pos = RecordStart;
				SizeA = Hexadecimal.HexExtract32(Block, Pos, 4);
				RecordStart += SizeA;
				Pos += 4;
				SizeD = Hexadecimal.HexExtract32(Block, Pos, 1);
				// A marker value of 1 shifts the expected index byte down by one: it must then
				// equal 131 instead of 132.
				if(SizeD == 1)
				{
					Pos += 2;
				}
				else
				{
					SizeD = 0;
				}
				Index = Hexadecimal.HexExtract32(Block, Pos, 1);
				if(Index != Default - SizeD)
				{
					continue;
				}
				Pos += 1;
				// The byte at Pos gives the length of a field that is skipped along with the
				// length byte itself.
				SizeA = Hexadecimal.HexExtract32(Block, Pos, 1);
				Pos += SizeA + 1;
				Tag = Hexadecimal.HexExtract32(Block, Pos, 1);
				if((Tag != TagBuffer) && (Tag != TagFixed))
				{
					continue;
				}
				Pos += 1;
				Length = Hexadecimal.HexExtract32(Block, Pos, 1);
				Pos += Length + 1;
				// An optional TagFixed field may follow; its presence decides which kinds are
				// allowed below.
				Fixed = Hexadecimal.HexExtract32(Block, Pos, 1);
				if(Fixed == TagFixed)
				{
					Pos += 1;
					Length = Hexadecimal.HexExtract32(Block, Pos, 1);
					Pos += Length + 1;
				}
				else
				{
					Fixed = 0;
				}
				Kind = Hexadecimal.HexExtract32(Block, Pos, 1);
				// With the TagFixed field only TagWear passes; without it TagList or TagUnknown8B
				// must follow.
				if(!(((Fixed == TagFixed) && (Kind == TagWear)) || ((Fixed == 0) && ((Kind == TagList) || (Kind == TagUnknown8B)))))
				{
					continue;
				}
				Pos += 1;
				DataSize = Hexadecimal.HexExtract32(Block, Pos, 1);
				Pos += 1;
				// Amount comes from the first four units of the data field, whatever DataSize
				// says.
				Amount = Hexadecimal.HexExtract32(Hexadecimal.HexSubstring(Block, Pos, 4), 0, 4);
				Pos += DataSize;
				if(Kind == TagList)
				{
					Next = Hexadecimal.HexExtract32(Block, Pos, 1);
					if(Next != TagBuffer)
					{
						continue;
					}
					Pos += 1;
					Length = Hexadecimal.HexExtract32(Block, Pos, 1);
					Pos += 1;
					Mark = Pos + Length;
					// Save is read only if a TagID tag follows the buffer's content.
					if(Hexadecimal.HexExtract32(Block, Mark, 1) == TagID)
					{
						Save = Hexadecimal.HexExtract32(Hexadecimal.HexSubstring(Block, Pos, 4), 0, 4);
						Pos += Length;
					}
					else
					{
						// Steps back to the TagBuffer tag byte, so the dispatch below reads this
						// buffer again and takes the buffer branch.
						Pos -= 2;
					}
				}
				else if(Kind == TagWear)
				{
					Next = Hexadecimal.HexExtract32(Block, Pos, 1);
					if(Next == TagSave)
					{
						Pos += 1;
						Length = Hexadecimal.HexExtract32(Block, Pos, 1);
						Pos += 1;
						Save = Hexadecimal.HexExtract32(Hexadecimal.HexSubstring(Block, Pos, 4), 0, 4);
						Pos += Length;
					}
				}
				// The next tag decides where the ID text sits; its first three units are skipped
				// in every layout that uses this field.
				Tag = Hexadecimal.HexExtract32(Block, Pos, 1);
				if(Tag == TagID)
				{
					Pos += 1;
					DataSize = Hexadecimal.HexExtract32(Block, Pos, 1);
					Pos += 1;
					ID = Hexadecimal.HexToASCII(Hexadecimal.HexSubstring(Block, Pos + 3, DataSize - 3));
					Pos += DataSize;
				}
				else if((Tag == TagBuffer) || (Tag == TagFixed))
				{
					Pos += 1;
					DataSize = Hexadecimal.HexExtract32(Block, Pos, 1);
					Pos += 1;
					if(Tag == TagFixed)
					{
						ID = Hexadecimal.HexToASCII(Hexadecimal.HexSubstring(Block, Pos + 3, DataSize - 3));
					}
					else
					{
						Mark = Pos + DataSize;
						Next = Hexadecimal.HexExtract32(Block, Mark, 1);
						// When another tagged field follows, Save is taken from this buffer and
						// the ID from that next field.
						if((Next == TagFixed) || (Next == TagLock) || (Next == TagID))
						{
							Pos += 1;
							Length = Hexadecimal.HexExtract32(Block, Pos, 1);
							Pos += 1;
							Save = Hexadecimal.HexExtract32(Hexadecimal.HexSubstring(Block, Pos, 4), 0, 4);
							Pos = Mark + 1;
							DataSize = Hexadecimal.HexExtract32(Block, Pos, 1);
							Pos += 1;
							ID = Hexadecimal.HexToASCII(Hexadecimal.HexSubstring(Block, Pos + 3, DataSize - 3));
						}
						else
						{
							// Otherwise both values come from this buffer: Save at offset 4 and
							// the ID from offset 16 onward.
							Save = Hexadecimal.HexExtract32(Block, Pos + 4, 4);
							ID = Hexadecimal.HexToASCII(Hexadecimal.HexSubstring(Block, Pos + 16, DataSize - 16));
						}
					}
					Pos += DataSize;
				}
				else
				{
					continue;
				}
				// Dico.Add runs only for IDs that Exclude.Item does not reject.
				if((Exclude.Item(ID) == false) && (Dico.Add(ref Collector, Character, ID, Amount, Save) == true))
				{
					Result++;
				}
			}
			return Result;
		}
	}
}
