/*
 * Reads a CSV file into memory. Load keeps the header line apart from the raw data lines. Parse
 * splits the header and then each data line on plain commas, with no handling of quotes, and adds
 * one ParsedLineClass per line. IndexOfToken gives a column's position for looking up values in a
 * row's TokenValue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EcMasterDotNet;

namespace Talvevan.Services
{
	class ParsedLineClass
	{
		public List<string>TokenValue;
		public ParsedLineClass()
		{
			TokenValue = new List<string>();
		}
	}

	class GatewayFileClass
	{
		public List<string> RawCsvContents;
		public string CsvHeader;
		public List<string> HeaderTokens;
		public List<ParsedLineClass> ParsedContents;

		public GatewayFileClass()
		{
			RawCsvContents = new List<string>();
			HeaderTokens = new List<string>();
			ParsedContents = new List<ParsedLineClass>();
		}

		/// <summary>
		/// Clears RawCsvContents but not ParsedContents, and Parse only appends, so each Parse call
		/// adds another copy of the rows.
		/// </summary>
		public void Load(string FileName)
		{
			string Line;
			
			StreamReader  sr =new StreamReader(FileName);

			RawCsvContents.Clear();

			CsvHeader = sr.ReadLine();		// get the header line
			
			while(sr.EndOfStream == false)
			{
				Line = sr.ReadLine();		// get a data line
				RawCsvContents.Add(Line);
			}

			sr.Close();

		}

		public void Parse()
		{

			ParseHeader();
			ParseContents();
			
		}		
		
		public void ParseHeader()
		{
			char[] Sep = {','};

			HeaderTokens = CsvHeader.Split(Sep).ToList();
		}

		/// <summary>
		/// Returns -1 when the name is absent. The match is exact, so case and surrounding spaces
		/// count.
		/// </summary>
		public int IndexOfToken(string Token)
		{
			return HeaderTokens.IndexOf(Token);
		}
				
		/// <summary>
		/// Empty fields are kept, so "a,,b" gives three tokens, the middle one empty.
		/// </summary>
		public void ParseLineToTokens(string Line)
		{
			char[] Sep = {','};
			ParsedLineClass Pline = new ParsedLineClass();
			List<string>Rows;

			Rows = Line.Split(Sep).ToList();

			foreach(string token in Rows)
			{
				Pline.TokenValue.Add(token);
			}
			ParsedContents.Add(Pline);

		}

		public void ParseContents()
		{
			foreach (string l in RawCsvContents)
			{
				ParseLineToTokens(l);
			}

		}
	}
}
