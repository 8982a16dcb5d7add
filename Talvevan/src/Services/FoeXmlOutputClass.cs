/*
 * Converts a parameter set loaded from a CSV file into an XML device configuration written to
 * "devcfg.xml" in the current directory. CsvToFoe loads the set and passes it to
 * WriteParameterSet. WriteDeviceConfig opens the DeviceConfig root and writes a fixed identity
 * block; the calling method writes the parameter list and closes the root. Parameters are grouped
 * into ParameterGroup elements by their masked CoE index.
 */
using System;
using System.IO;

namespace Talvevan.Services
{
	class FoeXmlOutputClass
	{

		string Filename;
		string CsvInputFile;
	
		public FoeXmlOutputClass()
		{
			Filename = "devcfg.xml";
		}

		public void CsvToFoe(string CsvFile)
		{
			ParameterSetClass Set = new ParameterSetClass();

			CsvInputFile = CsvFile;
			Set.LoadFromFile(CsvInputFile, false);
			WriteParameterSet(Set);
		}
		
		/// <summary>
		/// Indented variant that writes every parameter, saved or read-only alike, and
		/// distinguishes only REAL from all other types.
		/// </summary>
		public void __WriteParameterSet(ParameterSetClass Set)
		{
			StreamWriter Writer;
			int Size;
			int Index = 0;
			bool NewGroup = false;
			int Mask = 0xfc0f;

			Writer = new StreamWriter(Filename);
			
			Writer.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");

			WriteDeviceConfig(Writer);

			Writer.WriteLine("  <ParameterList>");
			
			foreach(ParameterClass P in Set.Parameters)
			{
				// new parameter group?
				if((Index & Mask) != (P.CoeIndex & Mask))
				{
					
					if(Index != 0) Writer.WriteLine("    </ParameterGroup>");
					
					Writer.WriteLine("    <ParameterGroup>");
					Index = P.CoeIndex;
					Writer.WriteLine("    <!-- Object Group 0x{0:X4} -->", Index);
					NewGroup = true;
				}
				else
				{
					NewGroup = false;
				}

				// output the parameter
				Writer.WriteLine("      <Parameter>");
				Writer.WriteLine("        <Name>{0}</Name>", P.Name);
				if(P.DataType == "REAL")
				{
					Writer.WriteLine("        <Value>{0:F4}</Value>", P.Value.Float);
					Size = 4;
				}
				else
				{
					Writer.WriteLine("        <Value>{0}</Value>", P.Value.UInt16);
					Size = 2;
				}
				
				Writer.WriteLine("        <Index>0x{0:X4}</Index>", P.CoeIndex);
				Writer.WriteLine("        <Subindex>0x{0:X2}</Subindex>", P.CoeSubIndex);
				Writer.WriteLine("        <Size>{0}</Size>", Size);
				Writer.WriteLine("        <Datatype>{0}</Datatype>", P.DataType);

				Writer.WriteLine("      </Parameter>");

			}
			
			Writer.WriteLine("    </ParameterGroup>");
			Writer.WriteLine("  </ParameterList>");
			Writer.WriteLine("</DeviceConfig>");

			Writer.Close();
		}

		public void WriteParameterSet(ParameterSetClass Set)
		{
			StreamWriter Writer;
			int Size;
			int Index = 0;
			bool NewGroup = false;
			int Mask = 0xfc0f;

			Writer = new StreamWriter(Filename);
			
			Writer.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");

			WriteDeviceConfig(Writer);

			Writer.WriteLine("<ParameterList>");
			
			foreach(ParameterClass P in Set.Parameters)
			{
				if(P.Access == "R"){continue;}

				if(P.SaveParameter == false){continue;}

				// new parameter group?
				if((Index & Mask) != (P.CoeIndex & Mask))
				{
					
					if(Index != 0) Writer.WriteLine("</ParameterGroup>");
					
					Writer.WriteLine("<ParameterGroup>");
					Index = P.CoeIndex;
					Writer.WriteLine("<!-- Object Group 0x{0:X4} -->", Index);
					NewGroup = true;
				}
				else
				{
					NewGroup = false;
				}

				// output the parameter
				Writer.WriteLine("<Parameter>");
				Writer.WriteLine("<Name>{0}</Name>", P.Name);

				// Size follows the type. REAL and Float are 4 bytes with four decimals, USINT and
				// Byte are 1, UDINT, Long and ULong are 4, and every other type is written as a
				// 2-byte UInt16.
				if(P.DataType == "REAL" || P.DataType == "Float")
				{
					Writer.WriteLine("<Value>{0:F4}</Value>", P.Value.Float);
					Size = 4;
				}
				else if(P.DataType == "USINT" || P.DataType == "Byte")
				{
					Writer.WriteLine("<Value>{0}</Value>", P.Value.Byte);
					Size = 1;
				}
				else if(P.DataType == "UDINT" || P.DataType == "Long" || P.DataType == "ULong")
				{
					Writer.WriteLine("<Value>{0}</Value>", P.Value.UInt32);
					Size = 4;
				}
				else
				{
					Writer.WriteLine("<Value>{0}</Value>", P.Value.UInt16);
					Size = 2;
				}
				
				Writer.WriteLine("<Index>0x{0:X4}</Index>", P.CoeIndex);
				Writer.WriteLine("<Subindex>0x{0:X2}</Subindex>", P.CoeSubIndex);
				Writer.WriteLine("<Size>{0}</Size>", Size);
				Writer.WriteLine("<Datatype>{0}</Datatype>", P.DataType);
				Writer.WriteLine("</Parameter>");
			}
			
			Writer.WriteLine("</ParameterGroup>");
			Writer.WriteLine("</ParameterList>");
			Writer.WriteLine("</DeviceConfig>");

			Writer.Close();
		}

		/// <summary>
		/// Leaves DeviceConfig open; the caller must write the closing tag.
		/// </summary>
		public void WriteDeviceConfig(StreamWriter  Writer)
		{
			Writer.WriteLine("<DeviceConfig>");
			Writer.WriteLine("<IdentityInfo>");
			Writer.WriteLine("<VendorID>0x00000667</VendorID>");
			Writer.WriteLine("<ProductCode>5</ProductCode>");
			Writer.WriteLine("<Checksum>0x1234abcd</Checksum>");
			Writer.WriteLine("<ChecksumMethod>1</ChecksumMethod>");
			Writer.WriteLine("<FirmwareVersion>2.00.89</FirmwareVersion>");
			Writer.WriteLine("</IdentityInfo>");

		}
	}
}
