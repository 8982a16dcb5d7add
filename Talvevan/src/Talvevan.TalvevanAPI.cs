/*
 * Defines the numbers of a device protocol as constants grouped in nested classes, plus four
 * static methods that turn some of those numbers into display text. The tables cover frame types,
 * ADU types, function codes with their discovery and read sub-values, attribute ids, data types,
 * class numbers, member numbers for many classes, heater states and text codes. A caller picks a
 * class number from Classes and then reads members through that class's own table, because the
 * same member number means different things in different tables. The lookup methods keep no state
 * and call nothing else. Each one works through switch statements over these constants, so its
 * result depends only on its arguments, and the methods can be called in any order.
 */
using System;

namespace Talvevan
{
	/// <summary>
	/// Every value here is a C# const, so the compiler copies it into each caller at build time.
	/// After changing a number, rebuild every assembly that uses it, or those assemblies keep
	/// sending the old value. Member numbers only mean something together with their class: the
	/// same number names different things in different classes.
	/// </summary>
	public static class Protocol
	{
		/// <summary>
		/// Turns a function code into a short label for diagnostic screens. The parameter is an
		/// int, so any value can come in; anything without a case, including negative numbers and
		/// values above 255, gives "???".
		/// </summary>
		public static string FunctionCodeAsString(int Code)
		{
			// The byte constants widen to int for the case labels. Two cases with the same value
			// would not compile, so each new function code must have a number not used above.
			switch (Code)
			{
			// A function byte of 0 still gets a label, "NotSpecd". This lets a zeroed or unset
			// code show differently from an unknown one, which gives "???".
			case FunctionCode.NotSpec            	: return "NotSpecd"      ; break;
			// Code 1 shows as "Version". The other plain codes from 2 to 18 show their constant
			// names, apart from the two ReadRandom entries further down.
			case FunctionCode.WatbusVersion     	: return "Version"       ; break;
			// Only the function code is labelled here. The DiscoverySubCommand byte that goes with
			// code 2 is not passed in, so it gets no text from this method.
			case FunctionCode.Discovery          	: return "Discovery"     ; break;
			// ReadSingle (3) and its C form ReadSingleC (19 = 3 + 16) are separate cases with
			// separate labels, so a diagnostic screen can tell the two apart.
			case FunctionCode.ReadSingle         	: return "ReadSingle"    ; break;
			case FunctionCode.WriteSingle        	: return "WriteSingle"   ; break;
			case FunctionCode.ReadClass          	: return "ReadClass"     ; break;
			// GetEnrolled (6) and SetEnrolled (7) have no C constants. The numbers 6 + 16 = 22 and
			// 7 + 16 = 23 belong to BulkSize and GetConfiguration instead.
			case FunctionCode.GetEnrolled        	: return "GetEnrolled"   ; break;
			case FunctionCode.SetEnrolled        	: return "SetEnrolled"   ; break;
			// PublishedData (8) has no C constant either. The C block picks up again with
			// WriteRandomC at 25.
			case FunctionCode.PublishedData      	: return "PublishedData" ; break;
			case FunctionCode.WriteRandom        	: return "WriteRandom"   ; break;
			case FunctionCode.WriteClass         	: return "WriteClass"    ; break;
			// These labels are display text, not the constant names. The ReadRandom entries carry
			// a trailing '*' or '+Attr*', and ReadRandomAttributes shows as "ReadRandomAny". Do
			// not parse a label to get the code back.
			case FunctionCode.ReadRandom_        	: return "ReadRandom*"   ; break;
			case FunctionCode.ReadRandomWithAttr_	: return "ReadRansom+Attr*"; break;
			// Codes 13 to 18 sit between the plain block and the C block and have no C forms of
			// their own. Each of their labels repeats its constant name.
			case FunctionCode.UiStructure        	: return "UiStructure"   ; break;
			case FunctionCode.GetBulk            	: return "GetBulk"       ; break;
			case FunctionCode.GetList            	: return "GetList"       ; break;
			case FunctionCode.WriteBulk          	: return "WriteBulk"     ; break;
			case FunctionCode.PassThru           	: return "PassThru"      ; break;
			case FunctionCode.GetCustomText      	: return "GetCustomText" ; break;
			// From 19 up, each label for a C code is its constant name. For the two ReadRandom C
			// codes, that name is followed by '*'.
			case FunctionCode.ReadSingleC        	: return "ReadSingleC"   ; break;
			case FunctionCode.WriteSingleC       	: return "WriteSingleC"  ; break;
			case FunctionCode.ReadClassC         	: return "ReadClassC"    ; break;
			// BulkSize (22) and GetConfiguration (23) fall inside the C range but are plain codes.
			// Subtracting 16 from a code between 19 and 28 does not always give a plain partner.
			case FunctionCode.BulkSize           	: return "BulkSize"      ; break;
			case FunctionCode.GetConfiguration   	: return "GetConfiguration" ;break;
			// WriteRandomC is WriteRandom (9) plus 16. Its label, like WriteClassC below, is
			// simply the constant name.
			case FunctionCode.WriteRandomC       	: return "WriteRandomC"  ; break;
			case FunctionCode.WriteClassC        	: return "WriteClassC"   ; break;
			// ReadRandomC (27) and ReadRandomWithAttrC (28) are ReadRandom_ (11) and
			// ReadRandomWithAttr_ (12) plus 16. The C constants have no trailing underscore, while
			// the plain ones do.
			case FunctionCode.ReadRandomC        	: return "ReadRandomC*"  ; break;
			case FunctionCode.ReadRandomWithAttrC	: return "ReadRandomWithAttrC*" ; break;
			case FunctionCode.ReadRandomAttributes	: return "ReadRandomAny" ; break;
			// ReadRandomAttributesC (30) is ReadRandomAttributes (29) plus 1. Its label adds "C"
			// to "ReadRandomAny".
			case FunctionCode.ReadRandomAttributesC	: return "ReadRandomAnyC"; break;
			// The three high codes (234, 239, 250) show as "Boot", "ResetDevice" and "ChangeMode",
			// which do not match their constant names.
			case FunctionCode.ChangeToBootMode   	: return "Boot"          ; break;
			case FunctionCode.ResetDevice        	: return "ResetDevice"   ; break;
			// 250 is the largest value with a case. The valid byte values 251 to 255 still give
			// "???".
			case FunctionCode.ChangeToAccessMode 	: return "ChangeMode"    ; break;
			// FunctionCode has no 24, so 24 lands here too, as do 31 through 233 and every value
			// between and above the three high codes.
			default                              	: return "???"           ; break;
			}
		}
		/// <summary>
		/// Names a data type byte for display. Only the numeric and enum types have labels: NotSpec
		/// (0), String (0x09) and Parameter (0x0C) all give "???", as does any unassigned byte such
		/// as 0x0A.
		/// </summary>
		public static string DataTypeToString(byte DataType)
		{
			// The case labels say Protocol.DataType because the parameter is also named DataType.
			// A bare DataType inside this method names the byte parameter, which has no UByte
			// member, so the labels would not compile.
			switch (DataType)
			{
			// UByte through Float (0x01 to 0x08) are consecutive, and each label equals its
			// constant name.
			case Protocol.DataType.UByte : return "UByte";
			case Protocol.DataType.Byte  : return "Byte";
			case Protocol.DataType.UWord : return "UWord";
			case Protocol.DataType.Word  : return "Word";
			case Protocol.DataType.ULong : return "ULong";
			case Protocol.DataType.Long  : return "Long";
			case Protocol.DataType.Enum  : return "Enum";
			case Protocol.DataType.Float : return "Float";
			// WideEnum (0x0F) is the highest data type in the table. Its label differs from Enum's
			// (0x07), so the two enum kinds show apart.
			case Protocol.DataType.WideEnum : return "WideEnum";
			// Example: DataTypeToString(0x09) returns "???" even though DataType.String is
			// defined.
			default : return "???";
			}
		}

		/// <summary>
		/// Names a class number for display. Labels sometimes differ from the constant names:
		/// OutputFuncation shows "OutputFunction", Ats shows "ATS", and
		/// Coe4003FingerPrintingParameters shows "Coe4003Prints". Case labels must be unique
		/// constants, so two entries in Classes with the same value could not both be listed here.
		/// </summary>
		public static string ClassToString(byte Class)
		{
			// The order of cases does not change the result, because each label is a distinct
			// constant. The cases are grouped by block rather than kept in strict numeric order,
			// so check the whole list before adding a class.
			switch (Class)
			{
			// Classes defines nothing for 0, so the literal is used here.
			case 0 : return "Unused";
			// Classes 1 to 39 have no gaps in Classes, and each of them has a case from here down
			// to LogPoint.
			case Classes.Device : return "Device";
			case Classes.Variable : return "Variable";
			case Classes.Display : return "Display";
			// Labels for the early classes split words with a space. For example, 4 gives "Analog
			// In", while Classes names it AnalogIn.
			case Classes.AnalogIn : return "Analog In";
			case Classes.Subroutine : return "Subroutine";
			case Classes.DigitalIO : return "Digital IO";
			case Classes.SetPoint : return "Set Point";
			// Class 8 shows as "Control Loop" rather than its constant name. It is also the only
			// class for which MemberToString returns member text.
			case Classes.Loop : return "Control Loop";
			case Classes.Alarm : return "Alarm";
			case Classes.Events : return "Events";
			case Classes.Ramping : return "Ramping";
			case Classes.Limit : return "Limit";
			case Classes.Compact : return "Compact";
			case Classes.CustomSetup : return "Custom Setup";
			case Classes.Current : return "Current";
			case Classes.Test : return "Test";
			case Classes.Comms : return "Comms";
			case Classes.AnalogOut : return "Analog Out";
			case Classes.AssemblySetup : return "Assembly Setup";
			case Classes.Assembly : return "Assembly";
			// From ProfileSetup (21) through the 192 block, labels have no spaces, even for
			// multi-word names such as "SinglePhasePower". The spaced style comes back only with
			// the Chuck and Optic classes at the end.
			case Classes.ProfileSetup : return "ProfileSetup";
			case Classes.ProfileStatus : return "ProfileStatus";
			case Classes.Error : return "Error";
			case Classes.Gateway : return "Gateway";
			case Classes.Math : return "Math";
			case Classes.PvMath : return "PvMath";
			case Classes.Logic : return "Logic";
			case Classes.Compare : return "Compare";
			case Classes.SinglePhasePower : return "SinglePhasePower";
			case Classes.Counter : return "Counter";
			case Classes.Timer : return "Timer";
			case Classes.Diagnostics : return "Diagnostics";
			case Classes.CustomFunction : return "CustomFunction";
			case Classes.Linearization : return "Linearization";
			case Classes.OutputFuncation : return "OutputFunction";
			case Classes.RealTimeClock : return "RealTimeClock";
			case Classes.DataLogging : return "DataLogging";
			case Classes.Backup : return "Backup";
			// Classes 40 to 49 (Audible through CustomInteraction) have no case and use the
			// numbered fallback below.
			case Classes.LogPoint : return "LogPoint";

			// Examples of the numbered fallback: 45 gives "Class45", and 53, which Classes leaves
			// unassigned, gives "Class53".
			case Classes.CommsSerial : return "CommsSerial";
			case Classes.ControlSetup : return "ControlSetup";
			// ZoneState (54) has no case and falls through to the numbered fallback.
			case Classes.USB : return "USB";

			// StandardBus (68) starts the block from 68 to 73. The unassigned numbers 65 to 67
			// come out as "Class65" to "Class67".
			case Classes.StandardBus : return "StandardBus";
			case Classes.Modbus : return "Modbus";
			case Classes.EtherNet : return "EtherNet";
			case Classes.DeviceNet : return "DeviceNet";
			case Classes.ProfiBus : return "ProfiBus";
			case Classes.EtherCAT : return "EtherCAT";

			// ThermocoupleInput (57) is listed before ThermistorInput (56). Each still returns its
			// own label.
			case Classes.UniversalInput : return "UniversalInput";
			case Classes.ThermocoupleInput : return "ThermocoupleInput";
			// Thing0x3A (58) and Thing0x3B (59) have no case here.
			case Classes.ThermistorInput : return "ThermistorInput";

			// Alarm2 (74) and ControlLoop2 (75) are separate classes from Alarm (9) and Loop (8).
			// They have their own labels and their own member tables, Alarm2Members and
			// ControlLoop2Members.
			case Classes.Alarm2 : return "Alarm2";
			case Classes.ControlLoop2	: return "ControlLoop2";

			// DigitalInput through DigitalOutputSlow are 60 to 64, and all five are labelled. They
			// are distinct from the DigitalIO class (6), which uses DigitalIoMembers.
			case Classes.DigitalInput : return "DigitalInput";
			case Classes.DigitalInputOutput : return "DigitalInputOutput";
			case Classes.DigitalOutputFast : return "DigitalOutputFast";
			case Classes.DigitalOutputLimit : return "DigitalOutputLimit";
			case Classes.DigitalOutputSlow : return "DigitalOutputSlow";



			// The 128 block runs from 128 to 133 and each number in it has a case, though
			// EffortLimit (128) is listed third.
			case Classes.ModelPid : return "ModelPid";
			case Classes.RtoT : return "RtoT";
			case Classes.EffortLimit : return "EffortLimit";
			case Classes.SpScaling : return "SpScaling";
			case Classes.Protection : return "Protection";
			case Classes.Ats : return "ATS";

			// In the 192 block, 192 to 198 and 200 have cases. 199 gives "Class199".
			case Classes.Coe2000Inputs : return "Coe2000Inputs";
			case Classes.Coe3000Outputs : return "Coe3000Outputs";
			case Classes.Coe4000Mapping : return "Coe4000Mapping";
			case Classes.Coe4001Parameters : return "Coe4001Parameters";  
			case Classes.AlarmGroups : return "AlarmGroups";
			case Classes.AlarmGroupPicks1 : return "AlarmGroupPicks1";
			case Classes.Coe4002LineHeatingParameters : return "Coe4002LineHeatingParameters";  
			case Classes.Coe4003FingerPrintingParameters : return "Coe4003Prints";  
			// Globals5FF0 (199), LineHeating (212) and the Etg classes (224 to 226) have no case
			// here.
			case Classes.ChuckZone		: return "Chuck Zone";
			case Classes.ChuckSystem	: return "Chuck System";
			case Classes.OpticSense		: return "Optic Sense";
			case Classes.Calibration	: return "Calibration";
			// Unlisted classes get their decimal number rather than "???". For example, 54 gives
			// "Class54" and 224 gives "Class224". A byte's ToString is never empty, so the result
			// always has at least one digit.
			default : return "Class" + Class.ToString();
			}
		}
		/// <summary>
		/// Names a single member of a class. Only the control loop class, and within it only the
		/// three heat terms, have text. Every other class and member gives "???".
		/// </summary>
		public static string MemberToString(byte Class, byte Member)
		{
			// The outer switch picks the class and the inner one names the member. A member number
			// is never read without its class: 15 means HeatPTerm only in class 8.
			switch (Class)
			{
			// This matches Classes.Loop (8) only. ControlLoop2 (75) numbers its heat terms 48 to
			// 50 rather than 15 to 17, so asking for those members of class 75 gives "???".
			case Classes.Loop :
				// For example, MemberToString(8, 16) returns "Heat Integral Term".
				// MemberToString(8, 18), which is CoolPTerm, returns "???".
				switch (Member)
				{
				// These use ControlLoopMembers numbers 15, 16 and 17.
				case ControlLoopMembers.HeatPTerm : return "Heat Propband Term";
				case ControlLoopMembers.HeatITerm : return "Heat Integral Term";
				case ControlLoopMembers.HeatDTerm : return "Heat Derivative Term";
				// This inner default catches every other member of class 8, including the three
				// cool terms (18 to 20) and unassigned numbers such as 42.
				default : return "???";
				}
			// This also covers class 0 and every class that ClassToString does name.
			default : return "???";
			}
		}

		/// <summary>
		/// Frame type bytes. 0 is a defined value (Token), so a zeroed buffer reads as a token
		/// frame.
		/// </summary>
		public class FrameType
		{
			/// <summary>
			/// Frame types, ADU types and function codes are separate number spaces. For example, 5
			/// is DataExpectingReply here, ReadClass in FunctionCode, and not an ADU type at all.
			/// </summary>
			public const byte Token						= 0;
			public const byte PollForMaster				= 1;
			public const byte ReplyToPollForMaster		= 2;
			public const byte TestRequest				= 3;
			public const byte TestResponse				= 4;
			/// <summary>
			/// Frames that expect a reply (5) and frames that do not (6) differ only in this byte.
			/// ReplyPostponed (7) is the highest frame type.
			/// </summary>
			public const byte DataExpectingReply		= 5;
			public const byte DataNotExpectingReply		= 6;
			public const byte ReplyPostponed			= 7;
		}

		/// <summary>
		/// ADU type bytes. They start at 1, and 0 has no name.
		/// </summary>
		public class AduType
		{
			/// <summary>
			/// AduType keeps the same expecting and not-expecting split as FrameType but with other
			/// numbers: 1 and 3 here, 5 and 6 there. A value from one table cannot be copied into
			/// the other.
			/// </summary>
			public const byte RequestExpectingReply		= 1;
			public const byte RequestResponse			= 2;
			public const byte RequestNotExpectingReply	= 3;
		}

		/// <summary>
		/// Function code bytes. For the pairs from ReadSingle to ReadRandomWithAttr, each "C" code
		/// is the plain code plus 16. For example, ReadSingle 3 becomes ReadSingleC 19, and
		/// WriteRandom 9 becomes WriteRandomC 25. ReadRandomAttributes (29) and
		/// ReadRandomAttributesC (30) do not follow this pattern.
		/// </summary>
		public class FunctionCode
		{
			/// <summary>
			/// The nested DiscoverySubCommand and ReadType classes reuse small numbers that mean
			/// other things in this table. Read each byte with the table that matches where it came
			/// from.
			/// </summary>
			public const byte NotSpec					= 0;
			public const byte WatbusVersion				= 1;
			public const byte Discovery					= 2;
			/// <summary>
			/// ReadSingle (3), WriteSingle (4) and ReadClass (5) have their C forms at 19, 20 and
			/// 21.
			/// </summary>
			public const byte ReadSingle				= 3;
			public const byte WriteSingle				= 4;
			public const byte ReadClass					= 5;
			/// <summary>
			/// GetEnrolled (6) and SetEnrolled (7) form a get and set pair with no C forms.
			/// </summary>
			public const byte GetEnrolled				= 6;
			public const byte SetEnrolled				= 7;
			public const byte PublishedData				= 8;
			public const byte WriteRandom				= 9;
			public const byte WriteClass				= 10;
			/// <summary>
			/// The trailing underscore is part of the constant name, so callers write
			/// FunctionCode.ReadRandom_ and FunctionCode.ReadRandomWithAttr_.
			/// </summary>
			public const byte ReadRandom_				= 11;
			public const byte ReadRandomWithAttr_		= 12;
			public const byte UiStructure				= 13;
			/// <summary>
			/// GetBulk (14), WriteBulk (16) and BulkSize (22) are three separate codes. BulkSize
			/// sits inside the C range.
			/// </summary>
			public const byte GetBulk					= 14;
			public const byte GetList					= 15;
			public const byte WriteBulk					= 16;
			public const byte PassThru					= 17;
			public const byte GetCustomText				= 18;
			public const byte ReadSingleC				= 19;
			public const byte WriteSingleC				= 20;
			public const byte ReadClassC				= 21;
			public const byte BulkSize					= 22;
			public const byte GetConfiguration			= 23;
			/// <summary>
			/// 24 is skipped: no function code is defined for it.
			/// </summary>
			public const byte WriteRandomC				= 25;
			public const byte WriteClassC				= 26;
			public const byte ReadRandomC				= 27;
			public const byte ReadRandomWithAttrC		= 28;
			public const byte ReadRandomAttributes		= 29;
			public const byte ReadRandomAttributesC		= 30;
			/// <summary>
			/// The mode and reset codes sit well above the 0 to 30 block, leaving 31 to 233
			/// unassigned.
			/// </summary>
			public const byte ChangeToBootMode			= 234;
			/// <summary>
			/// ResetDevice (239) lies between the two mode-change codes, 234 and 250, with
			/// unassigned codes on both sides.
			/// </summary>
			public const byte ResetDevice				= 239;
			public const byte ChangeToAccessMode		= 250;
			/// <summary>
			/// Sub-command bytes for the Discovery function. They are nested here, so callers write
			/// FunctionCode.DiscoverySubCommand.Classes. Inside this nested class, the bare name
			/// Classes means the constant 2, not the Protocol.Classes table.
			/// </summary>
			public class DiscoverySubCommand
			{
				/// <summary>
				/// Sub-command values 1 to 4 also name function codes: 1 is WatbusVersion and 4 is
				/// WriteSingle. Which table a byte belongs to depends on where in the message it
				/// was read.
				/// </summary>
				public const byte Functions				= 1;
				public const byte Classes				= 2;
				public const byte Instances				= 3;
				public const byte Members				= 4;
			}

			/// <summary>
			/// Read type bytes, nested under FunctionCode like the discovery sub-commands.
			/// </summary>
			public class ReadType
			{
				/// <summary>
				/// As with the sub-commands, 1 and 2 are also function codes. The spelling
				/// ValueAndAttibutes is the constant's name and must be written exactly that way.
				/// </summary>
				public const byte ValueOnly				= 1;
				public const byte ValueAndAttibutes		= 2;
			}
		}
		/// <summary>
		/// Attribute id bytes, numbered from 1. 0 has no name.
		/// </summary>
		public class attributeID
		{
			/// <summary>
			/// attributeID starts with a lower-case letter, unlike the other tables. C# is
			/// case-sensitive, so references must be written Protocol.attributeID.Name.
			/// </summary>
			public const byte Name			= 1;
			public const byte Representaion	= 2;
			/// <summary>
			/// MaxValue (3) comes before Minvalue (4). The lower-case v in Minvalue is part of the
			/// name.
			/// </summary>
			public const byte MaxValue		= 3;
			public const byte Minvalue		= 4;
		}

		/// <summary>
		/// Data type bytes. 0x0A, 0x0B, 0x0D and 0x0E are not assigned here.
		/// </summary>
		public class DataType
		{
			/// <summary>
			/// NotSpec (0) matches FunctionCode.NotSpec in name and number, but the two live in
			/// separate tables.
			/// </summary>
			public const byte NotSpec			= 0;
			public const byte UByte				= 0x01;
			public const byte Byte				= 0x02;
			public const byte UWord				= 0x03;
			public const byte Word				= 0x04;
			public const byte ULong				= 0x05;
			public const byte Long				= 0x06;
			public const byte Enum				= 0x07;
			public const byte Float				= 0x08;
			public const byte String			= 0x09;
			public const byte Parameter			= 0x0C;
			public const byte WideEnum			= 0x0F;
		}

		/// <summary>
		/// Object class numbers. They must stay within a byte (0 to 255), because every class
		/// lookup and member table takes the class as a byte.
		/// </summary>
		public class Classes
		{
			/// <summary>
			/// Device (1) goes with DeviceMembers. A class number must be used with its own member
			/// table: member 1 is HardwareId there but Source1 in PvMathMembers.
			/// </summary>
			public const byte	Device					= 1;
			/// <summary>
			/// Variable (2) goes with VariableMembers.
			/// </summary>
			public const byte	Variable				= 2;
			public const byte	Display					= 3;
			/// <summary>
			/// AnalogIn (4) goes with AnalogInMembers, and AnalogOut (18) goes with
			/// AnalogOutMembers.
			/// </summary>
			public const byte	AnalogIn				= 4;
			public const byte	Subroutine				= 5;
			/// <summary>
			/// DigitalIO (6) goes with DigitalIoMembers. The letter case differs between the two
			/// names.
			/// </summary>
			public const byte	DigitalIO				= 6;
			/// <summary>
			/// SetPoint (7) goes with SetPointMembers.
			/// </summary>
			public const byte	SetPoint				= 7;
			/// <summary>
			/// Loop (8) goes with ControlLoopMembers. This is the class MemberToString switches on.
			/// </summary>
			public const byte	Loop					= 8;
			/// <summary>
			/// Alarm2Members is for Alarm2 (74), not for this class.
			/// </summary>
			public const byte	Alarm					= 9;
			public const byte	Events					= 10;
			public const byte	Ramping					= 11;
			public const byte	Limit					= 12;
			public const byte	Compact					= 13;
			public const byte	CustomSetup				= 14;
			public const byte	Current					= 15;
			public const byte	Test					= 16;
			public const byte	Comms					= 17;
			public const byte	AnalogOut				= 18;
			public const byte	AssemblySetup			= 19;
			public const byte	Assembly				= 20;
			public const byte	ProfileSetup			= 21;
			public const byte	ProfileStatus			= 22;
			public const byte	Error					= 23;
			public const byte	Gateway					= 24;
			/// <summary>
			/// Math (25) goes with MathMembers, and PvMath (26) goes with PvMathMembers. Their
			/// member numbers overlap but mean different things.
			/// </summary>
			public const byte	Math					= 25;
			public const byte	PvMath					= 26;
			public const byte	Logic					= 27;
			public const byte	Compare					= 28;
			/// <summary>
			/// SinglePhasePower (29) goes with SinglePhasePowerMembers.
			/// </summary>
			public const byte	SinglePhasePower		= 29;
			public const byte	Counter					= 30;
			public const byte	Timer					= 31;
			public const byte	Diagnostics				= 32;
			public const byte	CustomFunction			= 33;
			public const byte	Linearization			= 34;
			public const byte	OutputFuncation			= 35;
			public const byte	RealTimeClock			= 36;
			public const byte	DataLogging				= 37;
			public const byte	Backup					= 38;
			public const byte	LogPoint				= 39;

			/// <summary>
			/// Classes 40 to 49 are defined here but have no label in ClassToString.
			/// </summary>
			public const byte	Audible					= 40;
			public const byte	File					= 41;
			public const byte	CustomUi				= 42;
			public const byte	CustomPrompt			= 43;
			public const byte	ShortCut				= 44;
			public const byte	Led						= 45;
			public const byte	Key						= 46;
			public const byte	Encoder					= 47;
			public const byte	CustomTransition		= 48;
			public const byte	CustomInteraction		= 49;

			/// <summary>
			/// Comms (17) and CommsSerial (50) are separate class numbers with separate labels.
			/// </summary>
			public const byte	CommsSerial				= 50;
			public const byte	ControlSetup			= 51;
			public const byte	USB						= 52;

			/// <summary>
			/// 53 is not assigned; ZoneState comes straight after USB at 52.
			/// </summary>
			public const byte	ZoneState				= 54;

			/// <summary>
			/// These input classes are 55 to 57. The next two names, Thing0x3A (58) and Thing0x3B
			/// (59), match their own values written in hex.
			/// </summary>
			public const byte	UniversalInput			= 55;
			public const byte	ThermistorInput			= 56;
			public const byte	ThermocoupleInput		= 57;
			public const byte	Thing0x3A				= 58;
			public const byte	Thing0x3B				= 59;

			/// <summary>
			/// The digital classes 60 to 64 run without gaps. 65 to 67 follow unassigned.
			/// </summary>
			public const byte	DigitalInput			= 60;
			public const byte	DigitalInputOutput		= 61;
			public const byte	DigitalOutputFast		= 62;
			public const byte	DigitalOutputLimit		= 63;
			public const byte	DigitalOutputSlow		= 64;

			/// <summary>
			/// 65 to 67 are not assigned.
			/// </summary>
			public const byte	StandardBus				= 68;
			public const byte	Modbus					= 69;
			public const byte	EtherNet				= 70;
			public const byte	DeviceNet				= 71;
			public const byte	ProfiBus				= 72;
			public const byte	EtherCAT				= 73;

			/// <summary>
			/// Alarm2 (74) and ControlLoop2 (75) are the last classes below 128. Nothing from 76 to
			/// 127 is assigned.
			/// </summary>
			public const byte	Alarm2					= 74;
			public const byte	ControlLoop2			= 75;

			/// <summary>
			/// From here on, classes sit in blocks starting at 128, 192, 208 and 224, with
			/// unassigned numbers between the blocks.
			/// </summary>
			public const byte	EffortLimit				= 128;
			/// <summary>
			/// ModelPid (129) goes with ModelPidMembers.
			/// </summary>
			public const byte	ModelPid				= 129;
			/// <summary>
			/// RtoT (130) goes with RtoTMembers.
			/// </summary>
			public const byte	RtoT					= 130;
			/// <summary>
			/// SpScaling (131) goes with SpScalingMembers.
			/// </summary>
			public const byte	SpScaling				= 131;
			/// <summary>
			/// Protection (132) goes with the nested Protection table. Outside this class, write
			/// Classes.Protection to get the number.
			/// </summary>
			public const byte	Protection				= 132;
			/// <summary>
			/// Ats (133) goes with AtsMembers, and its ClassToString label is "ATS".
			/// </summary>
			public const byte	Ats						= 133;

			/// <summary>
			/// Each Coe class in this block has its own member table below; for example, 194 uses
			/// Coe4000MappingMembers.
			/// </summary>
			public const byte	Coe2000Inputs			= 192;
			public const byte	Coe3000Outputs			= 193;
			public const byte	Coe4000Mapping			= 194;
			/// <summary>
			/// Coe4001Parameters (195) goes with Coe4001ConfigurationMembers. The table's name does
			/// not repeat the class name.
			/// </summary>
			public const byte	Coe4001Parameters		= 195;  
			public const byte	AlarmGroups				= 196;
			public const byte	AlarmGroupPicks1		= 197;
			/// <summary>
			/// Coe4002LineHeatingParameters (198) goes with Coe4002HeatingMembers.
			/// </summary>
			public const byte	Coe4002LineHeatingParameters		= 198; 
			/// <summary>
			/// Globals5FF0 sits between the two Coe parameter classes at 199 and has no member
			/// table shown here.
			/// </summary>
			public const byte	Globals5FF0				= 199;
			/// <summary>
			/// Coe4003FingerPrintingParameters (200) goes with Coe4003Members.
			/// </summary>
			public const byte	Coe4003FingerPrintingParameters		= 200; 

			/// <summary>
			/// ChuckZone, ChuckSystem and OpticSense each have a member table below. Calibration
			/// (211) shares its name with the nested Protocol.Calibration member table, so always
			/// write Classes.Calibration for the class number.
			/// </summary>
			public const byte	ChuckZone				= 208;
			public const byte	ChuckSystem				= 209;
			public const byte	OpticSense				= 210;
			public const byte	Calibration				= 211;

			/// <summary>
			/// LineHeating (212) is a class number separate from Coe4002LineHeatingParameters
			/// (198).
			/// </summary>
			public const byte	LineHeating				= 212;
			/// <summary>
			/// These three classes pair with Etg6000Members, Etg7000Members and Etg8000Members.
			/// </summary>
			public const byte	Etg6000Inputs			= 224;  		
			public const byte	Etg7000Outputs			= 225;  		
			public const byte	Etg8000Settings			= 226;  		
		}

		/// <summary>
		/// Member numbers for the Device class. 18 to 33 and 35 to 48 are not assigned.
		/// </summary>
		public class DeviceMembers
		{
			/// <summary>
			/// HardwareId through FirmwareRevision (1 to 17) run without gaps.
			/// </summary>
			public const byte HardwareId			= 1;
			public const byte SoftwareId			= 2;
			public const byte MajorRev				= 3;
			public const byte MinorRev				= 4;
			public const byte BuildNumber			= 5;
			public const byte BranchNumber			= 6;
			public const byte SerialNumber			= 7;
			public const byte MfgDate				= 8;
			public const byte ModelNumber			= 9;
			public const byte ModelMask				= 10;
			public const byte DeviceName			= 11;
			public const byte TestCalRecord			= 12;
			public const byte LoadParameterSet		= 13;
			public const byte SaveParameterSet		= 14;
			public const byte TestFactoryEnabled	= 15;
			public const byte Status				= 16;
			public const byte FirmwareRevision	  	= 17;
			/// <summary>
			/// LineFrequency is 34 here. DigitalIoMembers.LineFreq (4) and
			/// AnalogOutMembers.LINE_FREQUENCY (20) use other numbers for similar names in their
			/// own classes.
			/// </summary>
			public const byte LineFrequency			= 34;
			/// <summary>
			/// NonVolatileSave (49) through ActiveProtocol (52) form the last run in this table.
			/// </summary>
			public const byte NonVolatileSave		= 49;
			/// <summary>
			/// TestFactoryEmabledString (50) is a separate member from TestFactoryEnabled (15). The
			/// spelling is part of the constant name.
			/// </summary>
			public const byte TestFactoryEmabledString	= 50;
			public const byte ResendConfig			= 51;
			public const byte ActiveProtocol		= 52;
		}
		/// <summary>
		/// Member numbers for the PvMath class. The five inputs follow a fixed stride of 5: SourceN
		/// = N, InstanceN = N + 5, ZoneN = N + 10 and InputValueN = N + 15. For example, input 3
		/// uses 3, 8, 13 and 18.
		/// </summary>
		public class PvMathMembers
		{
			public const byte Source1				= 1;
			public const byte Source2				= 2;
			public const byte Source3				= 3;
			public const byte Source4				= 4;
			public const byte Source5				= 5;
			public const byte Instance1				= 6;
			public const byte Instance2				= 7;
			public const byte Instance3				= 8;
			public const byte Instance4				= 9;
			public const byte Instance5				= 10;
			public const byte Zone1					= 11;
			public const byte Zone2					= 12;
			public const byte Zone3					= 13;
			public const byte Zone4					= 14;
			public const byte Zone5					= 15;
			public const byte InputValue1			= 16;
			public const byte InputValue2			= 17;
			public const byte InputValue3			= 18;
			public const byte InputValue4			= 19;
			public const byte InputValue5			= 20;
			/// <summary>
			/// Function is 21 here but 1 in MathMembers. The members after the five inputs run from
			/// 21 to 32 without gaps.
			/// </summary>
			public const byte Function				= 21;
			public const byte OutputValue			= 22;
			public const byte Offset				= 23;
			public const byte CrossOverPoint		= 24;
			public const byte CrossOverBand			= 25;
			public const byte FilterTime			= 26;
			public const byte OutputError			= 27;
			public const byte PressureUnits			= 28;
			public const byte AltitudeUnits			= 29;
			public const byte BarometricPressure	= 30;
			/// <summary>
			/// LocationX and LocationY appear in many tables, always as a pair, but at different
			/// numbers. They are 31 and 32 here, 52 and 53 in ControlLoopMembers, 16 and 17 in
			/// DigitalIoMembers, and 8 and 9 in VariableMembers.
			/// </summary>
			public const byte LocationX				= 31;
			public const byte LocationY				= 32;
		}
		/// <summary>
		/// Member numbers for the Math class. The numbers do not carry across classes: OutputValue
		/// is 22 here and in PvMathMembers, but OutputError is 23 here and 27 there.
		/// </summary>
		public class MathMembers
		{
			public const byte Function				= 1;
			/// <summary>
			/// Sp (2) and HeaterPower (3) follow Function (1). 4 to 21 are unassigned, so
			/// OutputValue jumps to 22.
			/// </summary>
			public const byte Sp					= 2;
			public const byte HeaterPower			= 3;
			public const byte OutputValue			= 22;
			public const byte OutputError			= 23;
		}
		/// <summary>
		/// Member numbers for the SetPoint class.
		/// </summary>
		public class SetPointMembers
		{
			/// <summary>
			/// Setting pairs list the closed side first: UserClosed 1 and UserOpen 2, then the
			/// close limits low and high (3, 4) and the open limits low and high (5, 6).
			/// </summary>
			public const byte UserClosed			= 1;
			public const byte UserOpen				= 2;
			public const byte CloseLimitLow			= 3;
			public const byte ClosedLimitHigh		= 4;
			public const byte OpenLimitLow			= 5;
			public const byte OpenLimitHigh			= 6;
			/// <summary>
			/// ActiveClosed (7) and ActiveOpen (8) keep the closed-first order. Their source
			/// members are at 28 and 29.
			/// </summary>
			public const byte ActiveClosed			= 7;
			public const byte ActiveOpen			= 8;
			public const byte Idle					= 9;
			public const byte Bumpless				= 10;
			public const byte FailPower				= 11;
			public const byte UserSwitchMode		= 12;
			public const byte FailMode				= 13;
			public const byte RampAction			= 14;
			/// <summary>
			/// Ramp settings are 14 to 17. RampTarget (20) and RampingEnable (27) lie outside that
			/// run.
			/// </summary>
			public const byte RampInterval			= 15;
			public const byte RampSetPoint			= 16;
			public const byte RampRate				= 17;
			public const byte Active				= 18;
			public const byte IdleReadOnly			= 19;
			public const byte RampTarget			= 20;
			/// <summary>
			/// The remote set point members run 21 to 25 in the order Enable, Type, Source,
			/// SourceInstance, Value. The zone for that source is Source1Zone at 26.
			/// </summary>
			public const byte RemoteSpEnable		= 21;
			public const byte RemoteSpType			= 22;
			public const byte RemoteSpSource		= 23;
			public const byte RemoteSpSourceInstance = 24;
			public const byte RemoteSpValue			= 25;
			public const byte Source1Zone			= 26;
			public const byte RampingEnable			= 27;
			/// <summary>
			/// ActiveCloseSource (28) and ActiveOpenSource (29) keep the same closed-first order.
			/// </summary>
			public const byte ActiveCloseSource		= 28;
			public const byte ActiveOpenSource		= 29;
		}
		/// <summary>
		/// Member numbers for the Loop class (8). 42 to 47 are not assigned. MemberToString uses
		/// this table only for the three heat terms.
		/// </summary>
		public class ControlLoopMembers
		{
			public const byte UserControlMode		= 1;
			public const byte ActualControlMode		= 2;
			public const byte HeatAlgo				= 3;
			public const byte CoolAlgo				= 4;
			public const byte Mode					= 5;
			public const byte Ti					= 6;
			public const byte Td					= 7;
			public const byte DeadBand				= 8;
			/// <summary>
			/// Heat settings 9 to 11 and cool settings 12 to 14 are offset by 3. For example,
			/// HeatHys 10 matches CoolHys 13.
			/// </summary>
			public const byte HeatPB				= 9;
			public const byte HeatHys				= 10;
			public const byte HeatPower				= 11;
			public const byte CoolPB				= 12;
			public const byte CoolHys				= 13;
			public const byte CoolPower				= 14;
			/// <summary>
			/// Cool terms are heat terms plus 3. For example, HeatDTerm 17 matches CoolDTerm 20.
			/// </summary>
			public const byte HeatPTerm				= 15;
			public const byte HeatITerm				= 16;
			public const byte HeatDTerm				= 17;
			public const byte CoolPTerm				= 18;
			public const byte CoolITerm				= 19;
			public const byte CoolDTerm				= 20;
			public const byte InputSourceInstance	= 21;
			/// <summary>
			/// Tuning members are 22 to 27, with TruTuneBand and TruTuneGain apart at 34 and 35.
			/// </summary>
			public const byte TruTuneEnable			= 22;
			public const byte TuneType				= 23;
			public const byte TuneAgressiveness		= 24;
			public const byte TuningSetPoint		= 25;
			public const byte TuneRequest			= 26;
			public const byte TuneStatus			= 27;
			public const byte ActiveInputError		= 28;
			public const byte CloseWorkingSetPoint	= 29;
			public const byte OpenWorkingPower		= 30;
			public const byte WorkingProcessValue	= 31;
			public const byte WorkingManualSource	= 32;
			public const byte OutputPower			= 33;
			public const byte TruTuneBand			= 34;
			public const byte TruTuneGain			= 35;
			public const byte ActiveProcessValue	= 36;
			public const byte HeatOutputCurve		= 37;
			public const byte CoolOutputCurve		= 38;
			public const byte OpenLoopDetectEnable	= 39;
			public const byte OpenLoopDetectTime	= 40;
			public const byte OpenLoopDetectDeviation = 41;
			/// <summary>
			/// 48 to 50 are LoopError, LoopErrorClear and PvSource here. In ControlLoop2Members the
			/// same numbers are the heat terms, so mixing up the two tables reads the wrong member.
			/// </summary>
			public const byte LoopError				= 48;
			public const byte LoopErrorClear		= 49;
			public const byte PvSource				= 50;
			public const byte PeltierDelay			= 51;
			public const byte LocationX				= 52;
			public const byte LocationY				= 53;
		}
		/// <summary>
		/// Member numbers for ControlLoop2 (75). Names are shared with ControlLoopMembers, but the
		/// numbers are not: HeatPTerm is 48 here and 15 there. Pick the table that matches the
		/// class being read.
		/// </summary>
		public class ControlLoop2Members
		{
			/// <summary>
			/// Members 1 to 10 are packed more tightly than in ControlLoopMembers. HeatAlgo is 2
			/// here and 3 there, and HeatPB is 7 here and 9 there.
			/// </summary>
			public const byte UserControlMode		= 1;
			public const byte HeatAlgo				= 2;
			public const byte CoolAlgo				= 3;
			public const byte Ti					= 4;
			public const byte Td					= 5;
			public const byte DeadBand				= 6;
			public const byte HeatPB				= 7;
			public const byte HeatHys				= 8;
			public const byte CoolPB				= 9;
			public const byte CoolHys				= 10;
			/// <summary>
			/// Cool terms are heat terms plus 3 here as well. For example, HeatPTerm 48 matches
			/// CoolPTerm 51.
			/// </summary>
			public const byte HeatPTerm				= 48;
			public const byte HeatITerm				= 49;
			public const byte HeatDTerm				= 50;
			public const byte CoolPTerm				= 51;
			public const byte CoolITerm				= 52;
			public const byte CoolDTerm				= 53;
		}
		/// <summary>
		/// Member numbers for the DigitalIO class.
		/// </summary>
		public class DigitalIoMembers
		{
			/// <summary>
			/// Source (5) and SourceInstance (6) are adjacent, but the matching SourceZone is at
			/// 12.
			/// </summary>
			public const byte Direction				= 1;
			public const byte Algorithm				= 2;
			public const byte CycleTime				= 3;
			public const byte LineFreq				= 4;
			public const byte Source				= 5;
			public const byte SourceInstance		= 6;
			public const byte State					= 7;
			public const byte Power					= 8;
			/// <summary>
			/// PowerScaleLow (9) comes before PowerScaleHigh (10). Low before high is the order
			/// most scale pairs in these tables use.
			/// </summary>
			public const byte PowerScaleLow			= 9;
			public const byte PowerScaleHigh		= 10;
			public const byte InputState			= 11;
			public const byte SourceZone			= 12;
			public const byte InputValue			= 13;
			public const byte HwStatus				= 14;
			public const byte SourceError			= 15;
			public const byte LocationX				= 16;
			public const byte LocationY				= 17;
		}
		/// <summary>
		/// Member numbers for the AnalogOut class. Members 1 to 23 are all assigned.
		/// </summary>
		public class AnalogOutMembers
		{
			/// <summary>
			/// RetrasnmitSource (3) and SourceInstance (4) are adjacent, but SourceZone is at 19.
			/// </summary>
			public const byte SignalType			= 1;
			public const byte Function				= 2;
			public const byte RetrasnmitSource		= 3;
			public const byte SourceInstance		= 4;
			public const byte ELECTRICAL_OFFSET		= 5;
			public const byte ELECTRICAL_GAIN		= 6;
			public const byte USER_OFFSET			= 7;
			public const byte USER_GAIN				= 8;
			/// <summary>
			/// The scale pairs run low then high: electrical 9 and 10, process 11 and 12, power 13
			/// and 14.
			/// </summary>
			public const byte ELECTRICAL_SCALE_LOW	= 9;
			public const byte ELECTRICAL_SCALE_HIGH	= 10;
			public const byte PROCESS_SCALE_LOW		= 11;
			public const byte PROCESS_SCALE_HIGH	= 12;
			public const byte POWER_SCALE_LOW		= 13;
			public const byte POWER_SCALE_HIGH		= 14;
			public const byte COUNTS				= 15;
			public const byte ELECTRICAL_VALUE		= 16;
			public const byte CONTROL_OPERATION		= 17;
			public const byte INPUT_VALUE			= 18;
			public const byte SourceZone			= 19;
			public const byte LINE_FREQUENCY		= 20;
			public const byte SOFT_START_TIME		= 21;
			public const byte LocationX				= 22;
			public const byte LocationY				= 23;
		}
		/// <summary>
		/// Member numbers for the AnalogIn class. 24 to 30 are not assigned.
		/// </summary>
		public class AnalogInMembers
		{
			public const byte ProcessValue			= 1;
			public const byte ErrorStatus			= 2;
			public const byte RtdLeadResistance		= 3;
			public const byte AmbientTemp			= 4;
			public const byte InputType				= 5;
			public const byte ThermocoupleType		= 6;
			public const byte NumberOfLeadWires		= 7;
			public const byte MeasureCjcEnable		= 8;
			public const byte AmbientOffset			= 9;
			public const byte CalibrationOffset		= 10;
			public const byte CalibrationGain		= 11;
			public const byte UserOffset			= 12;
			public const byte UserGain				= 13;
			public const byte FilterTime			= 14;
			/// <summary>
			/// The scale members follow AnalogOutMembers' order (electrical then process, low then
			/// high) but start at 15 here and at 9 there.
			/// </summary>
			public const byte ElectricalScaleLow	= 15;
			public const byte ElectricalScaleHigh	= 16;
			public const byte ProcessScaleLow		= 17;
			public const byte ProcessScaleHigh		= 18;
			public const byte Counts				= 19;
			public const byte DisplayPrecision		= 20;
			public const byte ElectricalMeasurement	= 21;
			public const byte FilteredProcessValue	= 22;
			public const byte ComprensationValue	= 23;
			/// <summary>
			/// After the unassigned numbers 24 to 30, LocationX and LocationY are 31 and 32, the
			/// same numbers as in PvMathMembers.
			/// </summary>
			public const byte LocationX				= 31;
			public const byte LocationY				= 32;
		}
		/// <summary>
		/// Member numbers for the Variable class.
		/// </summary>
		public class VariableMembers
		{
			/// <summary>
			/// DigitalValue (2), AnalogValue (3) and BigAnalogValue (6) are separate members, with
			/// OutputValue and Error between them.
			/// </summary>
			public const byte Type					= 1;
			public const byte DigitalValue			= 2;
			public const byte AnalogValue			= 3;
			public const byte OutputValue			= 4;
			public const byte Error					= 5;
			public const byte BigAnalogValue		= 6;
			public const byte Units					= 7;
			public const byte LocationX				= 8;
			public const byte LocationY				= 9;
		}
		/// <summary>
		/// Member numbers for the Alarm2 class. Each source starts a block of Source, Instance,
		/// Zone and Value: PvSource at 18, SpSource at 22, SilenceSource at 26, ClearSource at 31
		/// and OffSource at 36. The silence, clear and off blocks add an active-level member at
		/// base + 4; for example, ClearSource 31 gives ClearActiveLevel 35.
		/// </summary>
		public class Alarm2Members
		{
			/// <summary>
			/// HighSetpoint (3) comes before LowSetpoint (4). This is the reverse of the
			/// low-then-high order of the scale pairs in the analog tables.
			/// </summary>
			public const byte Type					= 1;
			public const byte Sides					= 2;
			public const byte HighSetpoint			= 3;
			public const byte LowSetpoint			= 4;
			public const byte Hysteresis			= 5;
			public const byte Silencing				= 6;
			public const byte Latching				= 7;
			public const byte Blocking				= 8;
			public const byte Logic					= 9;
			public const byte DelayTime				= 10;
			public const byte OutoutValue			= 11;
			/// <summary>
			/// The request members list clear first (ClearRequest 12, SilenceRequest 13). The
			/// status members list silence first (Silenced 16, Clearable 17).
			/// </summary>
			public const byte ClearRequest			= 12;
			public const byte SilenceRequest		= 13;
			public const byte State					= 14;
			public const byte Latched				= 15;
			public const byte Silenced				= 16;
			public const byte Clearable				= 17;
			public const byte PvSource				= 18;
			public const byte PvSourceInstance		= 19;
			public const byte PvSourceZone			= 20;
			public const byte PvSourceValue			= 21;
			public const byte SpSource				= 22;
			public const byte SpSourceInstance		= 23;
			public const byte SpSourceZone			= 24;
			public const byte SpSourceValue			= 25;
			public const byte SilenceSource			= 26;
			public const byte SilenceSourceInstance	= 27;
			public const byte SilenceSourceZone		= 28;
			public const byte SilenceSourceValue	= 29;
			public const byte Silence_AactiveLevel	= 30;
			public const byte ClearSource			= 31;
			public const byte ClearSourceInstance	= 32;
			public const byte ClearSourceZone		= 33;
			public const byte ClearSourceValue		= 34;
			public const byte ClearActiveLevel		= 35;
			public const byte OffSource				= 36;
			public const byte OffSourceInstance		= 37;
			public const byte OffSourceZone			= 38;
			public const byte OffSourceValue		= 39;
			public const byte OffAavtiveLevel		= 40;
			public const byte LocationX				= 41;
			public const byte LocationY				= 42;
            /// <summary>
            /// 43 and 44 come after the location pair, outside the source blocks.
            /// </summary>
            public const byte OutputError           = 43;
			public const byte Name					= 44;
		}

		/// <summary>
		/// Member numbers for Coe2000Inputs (192). Only 1, 5 and 6 are used below 17; 2 to 4 and 7
		/// to 16 are not assigned.
		/// </summary>
		public class Coe2000InputMembers
		{
			public const byte LimitSensorError					= 1;
			public const byte HeaterFault						= 5;
			public const byte HeaterOutOfSpec					= 6;
			/// <summary>
			/// From 17 up, the members run without gaps to 34.
			/// </summary>
			public const byte OpticalLedCurrent					= 17;
			public const byte HeaterFaultCondition				= 18;
			public const byte WatchVariable1					= 19;
			public const byte LimitSensorValue					= 20;
			public const byte InternalTemp						= 21;
			public const byte DirectAnalogInput					= 22;
			public const byte HeaterFaultFlags					= 23;
			public const byte HeaterCurrent						= 24;
			public const byte HeaterVoltage						= 25;
			public const byte HeaterResistance					= 26;
			public const byte HeaterWattage						= 27;
			public const byte LeakageCurrent					= 28;
			public const byte DeviceTemperature					= 29;
			public const byte ActualHeaterControlState			= 30;
			public const byte ActualOutputPower					= 31;
			public const byte ActualFingerPrint					= 32;
			/// <summary>
			/// TuneStatus is 33 here and 27 in ControlLoopMembers. Use the table that matches the
			/// class.
			/// </summary>
			public const byte TuneStatus						= 33;
			public const byte WatchVariable2					= 34;
		}
		/// <summary>
		/// Member numbers for Coe3000Outputs (193). 1 to 4 are command members; 5 to 16 are not
		/// assigned.
		/// </summary>
		public class Coe3000OutputMembers
		{
			/// <summary>
			/// The command members are 1 to 4. ClearLimits starts the 17 block, which runs to 23
			/// without gaps.
			/// </summary>
			public const byte ClearOpenLoopError 				= 1;
			public const byte TriggerFingerPrint 				= 2;
			public const byte StartAutoTune 					= 3;
			public const byte StopAutoTune 						= 4;
			public const byte ClearLimits						= 17;
			public const byte SetVariable						= 18;
			public const byte RemoteProcessValue				= 19;
			public const byte DirectAnalogOutput				= 20;
			public const byte RequestedHeaterState				= 21;
			public const byte InitiateBaseline					= 22;
			public const byte HeaterFaultReset					= 23;
		}
		/// <summary>
		/// Member numbers for Coe4000Mapping (194). Most entries come as Bus, Zone, Instance
		/// triples in that order; for example, SensorBus 18 is followed by SensorZone 19 and
		/// SensorInstance 20.
		/// </summary>
		public class Coe4000MappingMembers
		{
			/// <summary>
			/// No member below 17 is assigned. LoopLocation (17) stands alone before the first Bus,
			/// Zone, Instance triple.
			/// </summary>
			public const byte LoopLocation						= 17;
			public const byte SensorBus							= 18;
			public const byte SensorZone						= 19;
			public const byte SensorInstance					= 20;
			public const byte DigitalHeatOutputBus				= 21;
			public const byte DigitalHeatOutputZone				= 22;
			public const byte DigitalHeatOutputInstance			= 23;
			public const byte AnalogHeatOutputBus				= 24;
			public const byte AnalogHeatOutputZone				= 25;
			public const byte AnalogHeatOutputInstance			= 26;
			public const byte OverTempLimitBus					= 27;
			public const byte OverTempLimitZone					= 28;
			public const byte OverTempLimitInstance				= 29;
			public const byte CurrentSenseBus					= 30;
			public const byte CurrentSenseZone					= 31;
			public const byte CurrentSenseInstance				= 32;
			/// <summary>
			/// The watch entries are four members, in the order Zone, Class, Member, Instance, not
			/// the Bus triple used elsewhere in this table.
			/// </summary>
			public const byte Watch1Zone						= 33;
			public const byte Watch1Class						= 34;
			public const byte Watch1Member						= 35;
			public const byte Watch1Instance					= 36;
			public const byte AnalogRetransmitBus				= 37;
			public const byte AnalogRetransmitZone				= 38;
			public const byte AnalogRetransmitInstance			= 39;
			public const byte CoolOutputBus						= 40;
			public const byte CoolOutputZone					= 41;
			public const byte CoolOutputInstance				= 42;
			public const byte Alarm1Bus							= 43;
			public const byte Alarm1Zone						= 44;
			public const byte Alarm1Instance					= 45;
			public const byte Alarm2Bus							= 46;
			public const byte Alarm2Zone						= 47;
			public const byte Alarm2Instance					= 48;
			/// <summary>
			/// LimitOutputInstance stands alone with no Bus or Zone partner, so the triples after
			/// it start one number later (Bus at 50).
			/// </summary>
			public const byte LimitOutputInstance				= 49;
			public const byte AnalogCoolingOutputBus			= 50;
			public const byte AnalogCoolingOutputZone			= 51;
			public const byte AnalogCoolingOutputInstance		= 52;
			public const byte DirectDigitalInBus				= 53;
			public const byte DirectDigitalInZone				= 54;
			public const byte DirectDigitalInInstance			= 55;
			public const byte DirectDigitalOutBus				= 56;
			public const byte DirectDigitalOutZone				= 57;
			public const byte DirectDigitalOutInstance			= 58;
			public const byte GeneralAnalogInBus				= 59;
			public const byte GeneralAnalogInZone				= 60;
			public const byte GeneralAnalogInInstance			= 61;
			public const byte GeneralAnalogOutBus				= 62;
			public const byte GeneralAnalogOutZone				= 63;
			public const byte GeneralAnalogOutInstance			= 64;
			public const byte LineHeatingBus					= 65;
			public const byte LineHeatingZone					= 66;
			public const byte LineHeatingInstance				= 67;
			/// <summary>
			/// LimitConfigLevel (68) stands alone between the LineHeating triple and the second
			/// watch block.
			/// </summary>
			public const byte LimitConfigLevel					= 68;
			/// <summary>
			/// The second watch block repeats the first block's order: Zone, Class, Member,
			/// Instance, at 69 to 72.
			/// </summary>
			public const byte Watch2Zone						= 69;
			public const byte Watch2Class						= 70;
			public const byte Watch2Member						= 71;
			public const byte Watch2Instance					= 72;
		}
		/// <summary>
		/// Member numbers for Coe4001Parameters (195). They start at 17 and run without gaps to 58.
		/// </summary>
		public class Coe4001ConfigurationMembers
		{
			public const byte RTDWires							= 17;
			public const byte CoolAlgorthm 						= 18;
			public const byte CoolHys							= 19;
			public const byte OpticalSensorType					= 20;
			public const byte LimitFunction 					= 21;
			public const byte LimitHys							= 22;
			public const byte LimitSpUpperBound					= 23;
			public const byte LimitSpLowerBound					= 24;
			public const byte HeaterFailureFunction				= 25;
			public const byte HighHeaterCurrentTripPoint		= 26;
			public const byte LowHeaterCurrentTripPoint			= 27;
			public const byte CTScaleHigh						= 28;
			public const byte CTUserOffset						= 29;
			public const byte LimitSensorType					= 30;
			public const byte LimitTCType						= 31;
			public const byte RampToSpEnable					= 32;
			public const byte RampToSpRate						= 33;
			/// <summary>
			/// Each analog output has Type, ElecHigh and ElecLow in that order: heat at 34 to 36
			/// and cool at 37 to 39. Here high comes before low.
			/// </summary>
			public const byte HeatAnalogOuputType				= 34;
			public const byte HeatAnalogOuputElecHigh			= 35;
			public const byte HeatAnalogOuputElecLow			= 36;
			public const byte CoolAnalogOutputType				= 37;
			public const byte CoolAnalogOuputElecHigh			= 38;
			public const byte CoolAnalogOuputElecLow			= 39;
			/// <summary>
			/// The retransmit output adds a scale pair: Type 40, ScaleHigh 41, ScaleLow 42,
			/// ElecHigh 43, ElecLow 44.
			/// </summary>
			public const byte RetransmitAnalogOutputType		= 40;
			public const byte RetransmitAnalogOuputScaleHigh	= 41;
			public const byte RetransmitAnalogOuputScaleLow		= 42;
			public const byte RetransmitAnalogOuputElecHigh		= 43;
			public const byte RetransmitAnalogOuputElecLow		= 44;
			public const byte HeatCoolDeadband					= 45;
			public const byte OpticalLEDCurrentWarningPoint		= 46;
			public const byte OpenLoopEnable					= 47;
			public const byte OpenLoopDetectTime				= 48;
			public const byte OpenLoopDeviation					= 49;
			public const byte GeneralInputSensorType			= 50;
			public const byte GeneralInputTCType				= 51;
			public const byte GeneralAnalogInputProcessScaleHigh= 52;
			public const byte GeneralAnalogInputProcessScaleLow	= 53;
			public const byte ProcessHighLimitSensor			= 54;
			public const byte ProcessLowLimitSensor				= 55;
			public const byte ControlPowerScaleHigh				= 56;
			public const byte ControlPowerScaleLow				= 57;
			public const byte SensorFilterTime					= 58;
		}
		/// <summary>
		/// Member numbers for Coe4002LineHeatingParameters (198). They start at 17 and run without
		/// gaps to 38.
		/// </summary>
		public class Coe4002HeatingMembers
		{
			public const byte InitialControlState				= 17;
			public const byte OutputPowerScaleHigh				= 18;
			public const byte OutputPowerScaleLow				= 19;
			/// <summary>
			/// The three baselines come in the order current, resistance, leakage (20 to 22). The
			/// high and low pairs after them put high first: drift 23 and 24, spec 25 and 26,
			/// current 27 and 28, leakage 29 and 30.
			/// </summary>
			public const byte CurrentBaseline					= 20;
			public const byte ResistanceBaseline				= 21;
			public const byte LeakageBaseline					= 22;
			public const byte ResistanceDriftHigh				= 23;
			public const byte ResistanceDriftLow				= 24;
			public const byte SpecHighResistance				= 25;
			public const byte SpecLowResistance					= 26;
			public const byte CurrentHigh						= 27;
			public const byte CurrentLow						= 28;
			public const byte LeakageHigh						= 29;
			public const byte LeakageLow						= 30;
			public const byte ThermalOverTempHigh				= 31;
			/// <summary>
			/// The filter times run current, voltage, resistance, wattage (32 to 35).
			/// </summary>
			public const byte CurrentFilterTime					= 32;
			public const byte VoltageFilterTime					= 33;
			public const byte ResistanceFilterTime				= 34;
			public const byte WattageFilterTime					= 35;
			public const byte ExpectedHeaterResistance			= 36;
			public const byte FaultEnables						= 37;
			public const byte WarningEnables					= 38;
		}
		/// <summary>
		/// Member numbers for Coe4003FingerPrintingParameters (200). Exit block 2 is exit block 1
		/// plus 4: ExitMethod1 26 becomes ExitMethod2 30, and NextPrint1 29 becomes NextPrint2 33.
		/// </summary>
		public class Coe4003Members
		{
			/// <summary>
			/// Members start at 17, as in the other Coe tables.
			/// </summary>
			public const byte PrintType							= 17;
			public const byte StartAction						= 18;
			public const byte Scale								= 19;
			public const byte Offset							= 20;
			public const byte Constant							= 21;
			/// <summary>
			/// PB, Ti and Td are 22 to 24 here. ModelPidMembers has the same three names in the
			/// same order at 20 to 22.
			/// </summary>
			public const byte PB								= 22;
			public const byte Ti								= 23;
			public const byte Td								= 24;
			public const byte RateSp							= 25;
			public const byte ExitMethod1						= 26;
			public const byte ExitAbsValue1						= 27;
			public const byte ExitRelValue1						= 28;
			public const byte NextPrint1						= 29;
			public const byte ExitMethod2						= 30;
			public const byte ExitAbsValue2						= 31;
			public const byte ExitRelValue2						= 32;
			public const byte NextPrint2						= 33;
			public const byte MaxDelta							= 34;
			public const byte MaxRate							= 35;
		}
		/// <summary>
		/// Member numbers for the ModelPid class. 26 and 60 to 62 are not assigned, and the list is
		/// not in numeric order.
		/// </summary>
		public class ModelPidMembers
		{
			/// <summary>
			/// A sourced input takes five members in the order Source, Instance, Zone, Value,
			/// Error. The reference sensor uses 1 to 5 and the set point source uses 6 to 10.
			/// </summary>
			public const byte RefSensorSource					= 1;
			public const byte RefSensorSourceInstance			= 2;
			public const byte RefSensorSourceZone				= 3;
			public const byte RefSensorValue					= 4;
			public const byte RefSensorError					= 5;
			public const byte SpSource							= 6;
			public const byte SpSourceInstance					= 7;
			public const byte SpSourceZone						= 8;
			public const byte SpSourceValue						= 9;
			public const byte SpSourceValueError				= 10;
			/// <summary>
			/// The Dig members use another order: Value 11 and Error 12 come first, then Source,
			/// Instance and Zone at 13 to 15.
			/// </summary>
			public const byte DigValue							= 11;
			public const byte DigError							= 12;
			public const byte DigSource							= 13;
			public const byte DigSourceInstance					= 14;
			public const byte DigSourceZone						= 15;
			public const byte OutputVoltage						= 16;
			public const byte RatePv							= 17;
			public const byte RateSp							= 18;
			public const byte CurrentPrint						= 19;
			public const byte PB									= 20;
			public const byte Ti								= 21;
			public const byte Td								= 22;
			/// <summary>
			/// PTerm, ITerm and DTerm (23 to 25) follow PB, Ti and Td (20 to 22) in the same order.
			/// </summary>
			public const byte PTerm								= 23;
			public const byte ITerm								= 24;
			public const byte DTerm								= 25;
			public const byte ActiveSP							= 27;
			public const byte ModelPidPower						= 28;
			public const byte UserSp							= 29;
			public const byte CurrentPrintType					= 30;
			public const byte LoadPowerAvailable				= 31;
			public const byte SetPrintCommand					= 32;
			public const byte UserMV							= 33;
			public const byte ControlSensor						= 34;
			public const byte ControlPv							= 35;
			public const byte RefPv								= 36;
			public const byte SpSourceSelect					= 37;
			public const byte TwoWireSensor						= 38;
			public const byte TcSensor							= 39;
			public const byte RemoteSp							= 40;
			public const byte ActualRateSp						= 41;
			public const byte LoadTemp							= 42;
			public const byte State								= 43;
			public const byte ClearFaultRequest					= 44;
			/// <summary>
			/// The AutoCal members are 45 to 54, plus AutoCalCalSensor at 63.
			/// </summary>
			public const byte AutoCalState						= 45;
			public const byte AutoCalCommand					= 46;
			public const byte AutoCalDwellTime					= 47;
			public const byte AutoCalFirstStep					= 48;
			public const byte AutoCalLastStep					= 49;
			public const byte AutoCalCurrentStep				= 50;
			public const byte AutoCalDwellTimeRemaining			= 51;
			public const byte AutoCalControlSensor				= 52;
			public const byte AutoCalSpStability				= 53;
			public const byte AutoCalTolerance					= 54;
			/// <summary>
			/// 63 is listed before 55 to 59. Check the numbers, not the line order, when adding a
			/// member.
			/// </summary>
			public const byte AutoCalCalSensor					= 63;
			/// <summary>
			/// SourcedRemotePower uses the five-member order of the reference sensor block, at 55
			/// to 59.
			/// </summary>
			public const byte SourcedRemotePowerSource			= 55;
			public const byte SourcedRemotePowerInstance		= 56;
			public const byte SourcedRemotePowerZone			= 57;
			public const byte SourcedRemotePowerValue			= 58;
			public const byte SourcedRemotePowerValueError		= 59;
			/// <summary>
			/// CalSensor repeats the same five-member order at 64 to 68.
			/// </summary>
			public const byte CalSensorSource					= 64;
			public const byte CalSensorSourceInstance			= 65;
			public const byte CalSensorSourceZone				= 66;
			public const byte CalSensorValue					= 67;
			public const byte CalSensorError					= 68;
			/// <summary>
			/// 69 to 77 run without gaps. PowerMapping (70) and ExpectedLineVoltage (72) share
			/// names, but not numbers, with EffortLimitMembers.
			/// </summary>
			public const byte OutputVoltagePercent				= 69;
			public const byte PowerMapping						= 70;
			public const byte MaxLoadVoltage					= 71;
			public const byte ExpectedLineVoltage				= 72;
			public const byte MinimumOutputVoltage				= 73;
			public const byte RampingSP							= 74;
			public const byte TargetRampingSP					= 75;
			public const byte VoltageSlew						= 76;
			public const byte HotStartThreshold					= 77;
		}
		/// <summary>
		/// Member numbers for the EffortLimit class. Members 1 to 23 are all assigned.
		/// </summary>
		public class EffortLimitMembers
		{
			public const byte InputEffort						= 1;
			public const byte RefTemp							= 2;
			public const byte AmpsValue							= 3;
			public const byte VoltsValue						= 4;
			public const byte OutputEffort						= 5;
			public const byte MaxCurrentAllowed					= 6;
			public const byte IsLimited							= 7;
			public const byte State								= 8;
			/// <summary>
			/// The high and low pairs here put high first: amps 9 and 10, temperature 11 and 12,
			/// slew 15 and 16.
			/// </summary>
			public const byte AmpsHigh							= 9;
			public const byte AmpsLow							= 10;
			public const byte TempHigh							= 11;
			public const byte TempLow							= 12;
			public const byte AmpsOffset						= 13;
			public const byte Hysteresis						= 14;
			public const byte SlewHigh							= 15;
			public const byte SlewLow							= 16;
			public const byte SlewOffset						= 17;
			public const byte MaxSlewAllowed					= 18;
			public const byte ActualSlew						= 19;
			public const byte MinimumPower						= 20;
			/// <summary>
			/// PowerMapping is 21 here and 70 in ModelPidMembers. ExpectedLineVoltage is 23 here
			/// and 72 there.
			/// </summary>
			public const byte PowerMapping						= 21;
			public const byte MaxVoltageAllowed					= 22;
			public const byte ExpectedLineVoltage				= 23;
		}
		/// <summary>
		/// Member numbers for the RtoT class. Point N uses Resistance = 2N - 1 and Temperature =
		/// 2N; for example, point 10 uses 19 and 20.
		/// </summary>
		public class RtoTMembers
		{
			/// <summary>
			/// The sixteen points end at Temperature16 (32), and no member above 32 is assigned in
			/// this table.
			/// </summary>
			public const byte Resistance1						= 1;
			public const byte Temperature1						= 2;
			public const byte Resistance2						= 3;
			public const byte Temperature2						= 4;
			public const byte Resistance3						= 5;
			public const byte Temperature3						= 6;
			public const byte Resistance4						= 7;
			public const byte Temperature4						= 8;
			public const byte Resistance5						= 9;
			public const byte Temperature5						= 10;
			public const byte Resistance6						= 11;
			public const byte Temperature6						= 12;
			public const byte Resistance7						= 13;
			public const byte Temperature7						= 14;
			public const byte Resistance8						= 15;
			public const byte Temperature8						= 16;
			public const byte Resistance9						= 17;
			public const byte Temperature9						= 18;
			public const byte Resistance10						= 19;
			public const byte Temperature10						= 20;
			public const byte Resistance11						= 21;
			public const byte Temperature11						= 22;
			public const byte Resistance12						= 23;
			public const byte Temperature12						= 24;
			public const byte Resistance13						= 25;
			public const byte Temperature13						= 26;
			public const byte Resistance14						= 27;
			public const byte Temperature14						= 28;
			public const byte Resistance15						= 29;
			public const byte Temperature15						= 30;
			public const byte Resistance16						= 31;
			public const byte Temperature16						= 32;
		}
		/// <summary>
		/// Member numbers for the TwoWire table. 14 and 15 are not assigned.
		/// </summary>
		public class TwoWireMembers
		{
			/// <summary>
			/// Members 1 to 13 are single settings and readings, each with its own number and no
			/// pairing.
			/// </summary>
			public const byte BaseResistance					= 1;
			public const byte PPM								= 2;
			public const byte HeaterOhms						= 3;
			public const byte Wattage							= 4;
			public const byte HeaterTemp						= 5;
			public const byte LoadTemp							= 6;
			public const byte StaticOffset						= 7;
			public const byte TotalOffset						= 8;
			public const byte TargetBoost						= 9;
			public const byte BoostOffset						= 10;
			public const byte WattageGain						= 11;
			public const byte WattageOffset						= 12;
			public const byte WattageFilter						= 13;
			/// <summary>
			/// Four points of three members each: point k (0 to 3) starts at 16 + 3k, in the order
			/// T, R, R_R0. For example, point 2 uses 22, 23 and 24.
			/// </summary>
			public const byte T0								= 16;
			public const byte R0								= 17;
			public const byte R_R0_0							= 18;
			public const byte T1								= 19;
			public const byte R1								= 20;
			public const byte R_R0_1							= 21;
			public const byte T2								= 22;
			public const byte R2								= 23;
			public const byte R_R0_2							= 24;
			public const byte T3								= 25;
			public const byte R3								= 26;
			public const byte R_R0_3							= 27;
			/// <summary>
			/// Sixteen calibration points of stride 8: point N starts at 32 + 8(N - 1) with
			/// Temperature, then Offset, WattageGain, TimeMinutes, CalSp and Tc at +1 to +5. Base +
			/// 6 and base + 7 are not assigned. For example, point 5 starts at 64 and its Tc is 69,
			/// and point 16 ends at 157.
			/// </summary>
			public const byte Temperature1						= 32;
			public const byte Offset1							= 33;
			public const byte WattageGain1						= 34;
			public const byte TimeMinutes1						= 35;
			public const byte CalSp1							= 36;
			public const byte Tc1								= 37;
			public const byte Temperature2						= 40;
			public const byte Offset2							= 41;
			public const byte WattageGain2						= 42;
			public const byte TimeMinutes2						= 43;
			public const byte CalSp2							= 44;
			public const byte Tc2								= 45;
			public const byte Temperature3						= 48;
			public const byte Offset3							= 49;
			public const byte WattageGain3						= 50;
			public const byte TimeMinutes3						= 51;
			public const byte CalSp3							= 52;
			public const byte Tc3								= 53;
			public const byte Temperature4						= 56;
			public const byte Offset4							= 57;
			public const byte WattageGain4						= 58;
			public const byte TimeMinutes4						= 59;
			public const byte CalSp4							= 60;
			public const byte Tc4								= 61;
			public const byte Temperature5						= 64;
			public const byte Offset5							= 65;
			public const byte WattageGain5						= 66;
			public const byte TimeMinutes5						= 67;
			public const byte CalSp5							= 68;
			public const byte Tc5								= 69;
			public const byte Temperature6						= 72;
			public const byte Offset6							= 73;
			public const byte WattageGain6						= 74;
			public const byte TimeMinutes6						= 75;
			public const byte CalSp6							= 76;
			public const byte Tc6								= 77;
			public const byte Temperature7						= 80;
			public const byte Offset7							= 81;
			public const byte WattageGain7						= 82;
			public const byte TimeMinutes7						= 83;
			public const byte CalSp7							= 84;
			public const byte Tc7								= 85;
			public const byte Temperature8						= 88;
			public const byte Offset8							= 89;
			public const byte WattageGain8						= 90;
			public const byte TimeMinutes8						= 91;
			public const byte CalSp8							= 92;
			public const byte Tc8								= 93;
			public const byte Temperature9						= 96;
			public const byte Offset9							= 97;
			public const byte WattageGain9						= 98;
			public const byte TimeMinutes9						= 99;
			public const byte CalSp9							= 100;
			public const byte Tc9								= 101;
			public const byte Temperature10						= 104;
			public const byte Offset10							= 105;
			public const byte WattageGain10						= 106;
			public const byte TimeMinutes10						= 107;
			public const byte CalSp10							= 108;
			public const byte Tc10								= 109;
			public const byte Temperature11						= 112;
			public const byte Offset11							= 113;
			public const byte WattageGain11						= 114;
			public const byte TimeMinutes11						= 115;
			public const byte CalSp11							= 116;
			public const byte Tc11								= 117;
			public const byte Temperature12						= 120;
			public const byte Offset12							= 121;
			public const byte WattageGain12						= 122;
			public const byte TimeMinutes12						= 123;
			public const byte CalSp12							= 124;
			public const byte Tc12								= 125;
			public const byte Temperature13						= 128;
			public const byte Offset13							= 129;
			public const byte WattageGain13						= 130;
			public const byte TimeMinutes13						= 131;
			public const byte CalSp13							= 132;
			public const byte Tc13								= 133;
			public const byte Temperature14						= 136;
			public const byte Offset14							= 137;
			public const byte WattageGain14						= 138;
			public const byte TimeMinutes14						= 139;
			public const byte CalSp14							= 140;
			public const byte Tc14								= 141;
			public const byte Temperature15						= 144;
			public const byte Offset15							= 145;
			public const byte WattageGain15						= 146;
			public const byte TimeMinutes15						= 147;
			public const byte CalSp15							= 148;
			public const byte Tc15								= 149;
			public const byte Temperature16						= 152;
			public const byte Offset16							= 153;
			public const byte WattageGain16						= 154;
			public const byte TimeMinutes16						= 155;
			public const byte CalSp16							= 156;
			public const byte Tc16								= 157;
		}
		/// <summary>
		/// Member numbers for the SpScaling class. Point N uses Temperature = 2N - 1 and Scale =
		/// 2N; for example, point 8 uses 15 and 16.
		/// </summary>
		public class SpScalingMembers
		{
			/// <summary>
			/// The eight points end at 16. Unlike RtoTMembers, the first member of each pair is a
			/// temperature, not a resistance.
			/// </summary>
			public const byte Temperature1						= 1;
			public const byte Scale1							= 2;
			public const byte Temperature2						= 3;
			public const byte Scale2							= 4;
			public const byte Temperature3						= 5;
			public const byte Scale3							= 6;
			public const byte Temperature4						= 7;
			public const byte Scale4							= 8;
			public const byte Temperature5						= 9;
			public const byte Scale5							= 10;
			public const byte Temperature6						= 11;
			public const byte Scale6							= 12;
			public const byte Temperature7						= 13;
			public const byte Scale7							= 14;
			public const byte Temperature8						= 15;
			public const byte Scale8							= 16;
		}
		/// <summary>
		/// Member numbers for the Calibration class (211). This class has the same name as the
		/// class-number constant, so inside Protocol the bare name Calibration means this table. 92
		/// and 93 are not assigned.
		/// </summary>
		public class Calibration
		{
			/// <summary>
			/// Each measured quantity takes Gain, Offset, UserGain, UserOffset in that order:
			/// terminal volts at 80 to 83, load volts at 84 to 87, amps at 88 to 91.
			/// </summary>
			public const byte GainTerminalVolts					= 80;
			public const byte OffsetTerminalVolts				= 81;
			public const byte UserGainTerminalVolts				= 82;
			public const byte UserOffsetTerminalVolts			= 83;
			public const byte GainLoadVolts						= 84;
			public const byte OffsetLoadVolts					= 85;
			public const byte UserGainLoadVolts					= 86;
			public const byte UserOffsetLoadVolts				= 87;
			public const byte GainAmps							= 88;
			public const byte OffsetAmps						= 89;
			public const byte UserGainAmps						= 90;
			public const byte UserOffsetAmps					= 91;
			/// <summary>
			/// Resistances have only the user pair (94, 95), with no factory Gain or Offset member.
			/// </summary>
			public const byte UserGainResistances				= 94;
			public const byte UserOffsetResistances				= 95;
			/// <summary>
			/// Line volts have only Gain and Offset (96, 97), with no user pair.
			/// </summary>
			public const byte GainLineVolts						= 96;
			public const byte OffsetLineVolts					= 97;
		}
		/// <summary>
		/// Member numbers for the Protection class (132). Inside Protocol, the bare name Protection
		/// means this table, not Classes.Protection. 42, 58 to 61 and 73 to 79 are not assigned.
		/// </summary>
		public class Protection
		{
			/// <summary>
			/// Inside Protocol, a member reference needs the table name, such as
			/// Protection.IsMaster. The bare name Protection is this class, not a number.
			/// </summary>
			public const byte IsMaster							= 1;
			public const byte StatusBits						= 2;
			public const byte Reduction							= 3;
			public const byte RelayState						= 4;
			public const byte HeaterTemperature					= 5;
			public const byte TcTemperature						= 6;
			public const byte FetTemperature					= 7;
			public const byte Rate								= 8;
			public const byte NumberOfHeaters					= 9;
			public const byte HighestTemp						= 10;
			public const byte LowestTemp						= 11;
			public const byte HighestHeater						= 12;
			public const byte LowestHeater						= 13;
			public const byte HeaterZone						= 14;
			public const byte HeaterInstance					= 15;
			public const byte TcZone							= 16;
			public const byte TcInstance						= 17;
			/// <summary>
			/// The master members run ShutdownHigh, ShutdownLow, ShutdownDelay, ReductionHigh,
			/// ReductionAmount (18 to 22). The group members repeat those five at 24 to 28, with
			/// ZoneUsed (23) between the two runs.
			/// </summary>
			public const byte MasterShutdownHigh				= 18;
			public const byte MasterShutdownLow					= 19;
			public const byte MasterShutdownDelay				= 20;
			public const byte MasterReductionHigh				= 21;
			public const byte MasterReductionAmount				= 22;
			public const byte ZoneUsed							= 23;
			public const byte GroupShutdownHigh					= 24;
			public const byte GroupShutdownLow					= 25;
			public const byte GroupShutdownDelay				= 26;
			public const byte GroupReductionHigh				= 27;
			public const byte GroupReductionAmount				= 28;
			/// <summary>
			/// Unused2 (29) is an assigned number with that name. The Tc shutdown triple follows at
			/// 30 to 32.
			/// </summary>
			public const byte Unused2							= 29;
			public const byte TcShutdownHigh					= 30;
			public const byte TcShutdownLow						= 31;
			public const byte TcShutdownDelay					= 32;
			public const byte MaxTempShutdownHigh				= 33;
			public const byte MaxTempShutdownDelay				= 34;
			public const byte MaxRateShutdownHigh				= 35;
			public const byte MaxRateShutdownDelay				= 36;
			public const byte MaxRateReductionHigh				= 37;
			public const byte MaxRateReduction					= 38;
			public const byte HeatSinkShutdownHigh				= 39;
			public const byte HeatSinkReductionHigh				= 40;
			public const byte HeatSinkReductionAmount			= 41;
			/// <summary>
			/// TcRunaway (43, 44) and OverCurrent (45, 46) each have only High and Delay, like
			/// MaxTemp at 33 and 34.
			/// </summary>
			public const byte TcRunawayShutdownHigh				= 43;
			public const byte TcRunawayShutdownDelay			= 44;
			public const byte OverCurrentShutdownHigh			= 45;
			public const byte OverCurrentShutdownDelay			= 46;
			public const byte OverrideBits						= 47;
			/// <summary>
			/// The deltas and readings at 48 to 57 follow the same order as the faults at 64 to 72.
			/// The offset is not fixed, because the group has two entries here (leading and
			/// trailing) but one fault. For example, MasterDelta 48 matches MasterFault 64, but
			/// TcDelta 51 matches TcFault 66.
			/// </summary>
			public const byte MasterDelta						= 48;
			public const byte GroupLeading						= 49;
			public const byte GroupTrailing						= 50;
			public const byte TcDelta							= 51;
			public const byte MaxTempDelta						= 52;
			public const byte RateDelta							= 53;
			public const byte HeatsinkDelta						= 54;
			public const byte TcRunawayReading					= 55;
			public const byte OverCurrentReading				= 56;
			public const byte LineVoltageReading				= 57;
			/// <summary>
			/// The line voltage shutdown pair (62, 63) comes after the unassigned 58 to 61, and its
			/// reading is at 57.
			/// </summary>
			public const byte LineVoltageShutdownHigh			= 62;
			public const byte LineVoltageShutdownDelay			= 63;
			/// <summary>
			/// The fault members take one number each from 64 to 72.
			/// </summary>
			public const byte MasterFault						= 64;
			public const byte GroupFault						= 65;
			public const byte TcFault							= 66;
			public const byte MaxTempFault						= 67;
			public const byte RateFault							= 68;
			public const byte HeatsinkFault						= 69;
			public const byte TcRunawayFault					= 70;
			public const byte OverCurrentFault					= 71;
			public const byte LineVoltageFault					= 72;
			/// <summary>
			/// The reduction members start at 80.
			/// </summary>
			public const byte MasterReduction					= 80;
			/// <summary>
			/// The four reduction values match the four sources above that have reduction settings:
			/// master, group, rate and heat sink.
			/// </summary>
			public const byte GroupReduction					= 81;
			public const byte RateReduction						= 82;
			public const byte HeatSinkReduction					= 83;
		}
		/// <summary>
		/// Member numbers for Etg6000Inputs (224). 1 to 4 and 17 to 26 are used; 5 to 16 are not
		/// assigned.
		/// </summary>
		public class Etg6000Members
		{
			public const byte ActualControlState				= 1;
			public const byte ActualControlLoopMode				= 2;
			public const byte SensorError						= 3;
			public const byte TuneOccurring						= 4;
			/// <summary>
			/// From 17, the members run without gaps to 26.
			/// </summary>
			public const byte ProcessValue						= 17;
			public const byte ManipulatedValue_ControlOutput	= 18;
			public const byte HeatManipulatedValue				= 19;
			public const byte CoolManipulatedValue				= 20;
			public const byte CurrentTransformerReading			= 21;
			public const byte ControllingSetPoint				= 22;
			public const byte AlarmCondition					= 23;
			public const byte LimitCondition					= 24;
			public const byte DigitalInputs						= 25;
			public const byte TuneState							= 26;
		}
		/// <summary>
		/// Member numbers for Etg7000Outputs (225).
		/// </summary>
		public class Etg7000Members
		{
			/// <summary>
			/// ControlState and ControlMode are 1 and 2. 3 to 16 are unassigned, and TargetSetPoint
			/// starts the run from 17 to 20.
			/// </summary>
			public const byte ControlState						= 1;
			public const byte ControlMode						= 2;
			public const byte TargetSetPoint					= 17;
			public const byte ForcedMV							= 18;
			public const byte ClearAlarms						= 19;
			public const byte DigitalOutputs					= 20;
		}
		/// <summary>
		/// Member numbers for Etg8000Settings (226). 23 and 28 to 31 are not assigned.
		/// </summary>
		public class Etg8000Members
		{
			/// <summary>
			/// Members start at 17. Runs from 17 to 22, 24 to 27 and 32 to 53 are assigned.
			/// </summary>
			public const byte SensorType						= 17;
			public const byte TcType							= 18;
			public const byte Unit								= 19;
			/// <summary>
			/// Alarm1Enable (20) and Alarm2Enable (21) are adjacent, but their set point groups
			/// below are four apart.
			/// </summary>
			public const byte Alarm1Enable						= 20;
			public const byte Alarm2Enable						= 21;
			public const byte SafeAction						= 22;
			public const byte ProcessScaleHigh					= 24;
			public const byte ProcessScaleLow					= 25;
			public const byte Output1CycleTime					= 26;
			public const byte Output2CycleTime					= 27;
			public const byte StandbySetPoint					= 32;
			public const byte SpHighLimit						= 33;
			public const byte SpLlowLimit						= 34;
			public const byte PvBias							= 35;
			public const byte OpenSpHighLimit					= 36;
			public const byte Open_SpLowLimit					= 37;
			/// <summary>
			/// The heat terms are 38 to 40 and the cool terms are 41 to 43, so each cool member is
			/// its heat member plus 3.
			/// </summary>
			public const byte PropbandHeat						= 38;
			public const byte IntegralHeat						= 39;
			public const byte DerivativeHeat					= 40;
			public const byte PropbandCool						= 41;
			public const byte IntegralCool						= 42;
			public const byte DerivativeCool					= 43;
			/// <summary>
			/// Alarm 2's set point group is alarm 1's plus 4. For example, ALARM_1_SP_LOW 45
			/// matches ALARM_2_SP_LOW 49.
			/// </summary>
			public const byte ALARM_1_SP_HIGH					= 44;
			public const byte ALARM_1_SP_LOW					= 45;
			public const byte ALARM_1_SP_HIGH_LIMIT				= 46;
			public const byte ALARM_1_SP_LOW_LIMIT				= 47;
			public const byte ALARM_2_SP_HIGH					= 48;
			public const byte ALARM_2_SP_LOW					= 49;
			public const byte ALARM_2_SP_HIGH_LIMIT				= 50;
			public const byte ALARM_2_SP_LOW_LIMIT				= 51;
			public const byte OverTempSP						= 52;
			public const byte UnderTempSP						= 53;
		}

		/// <summary>
		/// Member numbers for ChuckZone (208). Members 1 to 49 are all assigned.
		/// </summary>
		public class ChuckZoneMembers
		{
			/// <summary>
			/// Numbers run without gaps from 1 to 49, so a new member would take 50.
			/// </summary>
			public const byte Pv			                = 1;
			public const byte Sp	                		= 2;
			public const byte Power		                	= 3;
			public const byte ManualRate		            = 4;
			public const byte ManualExitPoint		        = 5;
			public const byte ManualMaxPower		        = 6;
			public const byte Rate		                	= 7;
			public const byte RateSp			            = 8;
			public const byte RateIntegralBand			    = 9;
			public const byte RateIntegralTime			    = 10;
			public const byte CutbackPoint			        = 11;
			public const byte HoldIntegralBand			    = 12;
			public const byte HoldIntegralTime			    = 13;
			public const byte LeaveHoldBand			        = 14;
			public const byte State			                = 15;
			public const byte ActualRateSp			        = 16;
			public const byte DeltaFromOtherZone			= 17;
			public const byte TargetDelta			        = 18;
			public const byte Alerts			            = 19;
			public const byte Cutback			            = 20;
			public const byte MaxDelta			            = 21;
			public const byte MaxPowerAllowed			    = 22;
			/// <summary>
			/// The main and backup sensor members come in adjacent pairs, main first: enabled 23
			/// and 24, value 26 and 27, type 32 and 33.
			/// </summary>
			public const byte MainRtdEnabled			    = 23;
			public const byte BackupRtdEnabled			    = 24;
			public const byte ActiveSensor			        = 25;
			public const byte MainSensorValue			    = 26;
			public const byte BackupSensorValue			    = 27;
			public const byte RemoteSetPoint			    = 28;
			public const byte ActiveSetPoint			    = 29;
			public const byte ReferenceSetPoint			    = 30;
			public const byte HeaterCurrent				    = 31;
			public const byte MainSensorType			    = 32;
			public const byte BackupSensorType			    = 33;
			public const byte AmbientTemperature			= 34;
			public const byte LocalOrRemote                 = 35;
			public const byte RunCommandInput               = 36;
			/// <summary>
			/// The fault members are 37 to 40. LocalOrRemote, RunCommandInput and RunContactor lie
			/// just around them, at 35, 36 and 41.
			/// </summary>
			public const byte ProducedFault                 = 37;
			public const byte MainSensorFault               = 38;
			public const byte AllSensorFault                = 39;
			public const byte OverTempFault                 = 40;
			public const byte RunContactor                  = 41;
			public const byte PropTerm			            = 42;
			public const byte IntegralTerm			        = 43;
			public const byte DeviationForFault			    = 44;
			public const byte SensorFaultDeviation			= 45;
			public const byte LineVoltage                   = 46;
			public const byte HeaterVoltage                 = 47;
			public const byte Wattage                       = 48;
			public const byte HeaterResistance              = 49;
		}
		/// <summary>
		/// Member numbers for ChuckSystem (209).
		/// </summary>
		public class ChuckSystemMembers
		{
			/// <summary>
			/// Cutback is 4 here and 20 in ChuckZoneMembers. Each number belongs to its own class.
			/// </summary>
			public const byte State                         = 1;
			public const byte Command                       = 2;
			public const byte SwitchToRatePoint             = 3;
			public const byte Cutback                       = 4;
		}
		/// <summary>
		/// Member numbers for OpticSense (210).
		/// </summary>
		public class OpticSenseMembers
		{
			/// <summary>
			/// The LED members are LedCurrent 3 and LedCounts 4, with LedWarningPoint apart at 10.
			/// </summary>
			public const byte Temperature                   = 1;
			public const byte Status						= 2;
			public const byte LedCurrent					= 3;
			public const byte LedCounts						= 4;
			public const byte UserOffset					= 5;
			public const byte DecayTime						= 6;
			public const byte FactoryOffset					= 7;
			public const byte ProbeType						= 8;
			public const byte PcbTemperature				= 9;
			public const byte LedWarningPoint				= 10;
		}

		/// <summary>
		/// Member numbers for the SinglePhasePower class. 38 to 42, 46 and 48 are not assigned.
		/// </summary>
		public class SinglePhasePowerMembers
		{
			/// <summary>
			/// Members 1 to 37 run without gaps. Unused (24) is an assigned number with that name.
			/// </summary>
			public const byte SensedCurrent                 = 1;
			public const byte SsrFault                      = 2;
			public const byte HeaterFault                   = 3;
			public const byte MessageEnable                 = 4;
			public const byte HeaterSides                   = 5;
			public const byte LimitTrip                     = 6;
			public const byte LoadCurrentRMS                = 7;
			public const byte HighCurrentSetPoint           = 8;
			public const byte LowCurrentSetPoint            = 9;
			public const byte Gain                          = 10;
			public const byte Offset                        = 11;
			public const byte LineVoltage                   = 12;
			public const byte LoadVoltage                   = 13;
			public const byte LoadWattage                   = 14;
			public const byte WattageFilter                 = 15;
			public const byte LoadResistance                = 16;
			public const byte CurrentSetPoint              	= 17;
			public const byte ResitanceSetPoint             = 18;
			public const byte OutputSourceInstance          = 19;
			public const byte ActualPower                   = 20;
			public const byte ErrorStatus                   = 21;
			public const byte Scaling                       = 22;
			public const byte SimEnable                     = 23;
			public const byte Unused                        = 24;
			public const byte SimSensedCurrent              = 25;
			public const byte SimErrorStatus                = 26;
			public const byte CaptureSetPoint               = 27;
			/// <summary>
			/// The filtered values are 28 to 31 (current, voltage, resistance, wattage). Filter
			/// times exist for the first three only, each at filtered value plus 4; for example,
			/// FilteredLoadCurrent 28 has FilterTimeLoadCurrent 32. Wattage uses WattageFilter at
			/// 15.
			/// </summary>
			public const byte FilteredLoadCurrent           = 28;
			public const byte FilteredLoadVoltage           = 29;
			public const byte FilteredLoadResistance        = 30;
			public const byte FilteredLoadWattage           = 31;
			public const byte FilterTimeLoadCurrent         = 32;
			public const byte FilterTimeLoadVoltage         = 33;
			public const byte FilterTimeLoadResistance      = 34;
			public const byte VoltageGain                   = 35;
			public const byte VoltageOffset                 = 36;
			public const byte PowerDeviceTemperature        = 37;
			/// <summary>
			/// The three count members (43 to 45) follow the unassigned 38 to 42.
			/// </summary>
			public const byte CurrentCounts                 = 43;
			public const byte LoadVoltageCounts             = 44;
			public const byte LineVoltageCounts             = 45;
			public const byte MeasuredLineFrequency         = 47;
			/// <summary>
			/// TwoWireTemperature (49) is the highest member, after the unassigned 46 and 48.
			/// </summary>
			public const byte TwoWireTemperature            = 49;
		}

		/// <summary>
		/// Member numbers for the Ats class. A reading, its filter time and its filtered value are
		/// each 16 apart. For example, LoadCurrent 17 has FilterTimeLoadCurrent 33 and
		/// FilteredLoadCurrent 49, and HeaterTemperature 22 has 38 and 54. LineVoltage (16) and the
		/// three temperatures other than HeaterTemperature have no filter members.
		/// </summary>
		public class AtsMembers
		{
			/// <summary>
			/// The output power source uses the five-member order Source, Instance, Zone, Value,
			/// Error at 1 to 5, as the sourced inputs in ModelPidMembers do.
			/// </summary>
			public const byte OutputPowerSource             = 1;
			public const byte OutputPowerSourceInstance     = 2;
			public const byte OutputPowerSourceZone         = 3;
			public const byte OutputPowerSourceValue        = 4;
			public const byte OutputPowerSourceError        = 5;
			/// <summary>
			/// The count members 6 to 8 follow the order of the readings 17 to 19, so each count is
			/// its reading minus 11. For example, CountsVoltageSense 8 matches VoltageSense 19.
			/// </summary>
			public const byte CountsLoadCurrent             = 6;
			public const byte CountsTerminalVoltage         = 7;
			public const byte CountsVoltageSense            = 8;
			public const byte LineVoltage                   = 16;
			public const byte LoadCurrent                   = 17;
			public const byte TerminalVoltage               = 18;
			public const byte VoltageSense                  = 19;
			public const byte LoadResistance                = 20;
			public const byte LoadWattage                   = 21;
			public const byte HeaterTemperature             = 22;
			public const byte LoadTemperature               = 23;
			public const byte HeatSinkTemperature           = 24;
			public const byte FilterTimeLoadCurrent         = 33;
			public const byte FilterTimeTerminalVoltage     = 34;
			public const byte FilterTimeVoltageSense        = 35;
			public const byte FilterTimeLoadResistance      = 36;
			public const byte FilterTimeLoadWattage         = 37;
			public const byte FilterTimeHeaterTemperature   = 38;
			public const byte FilteredLoadCurrent           = 49;
			public const byte FilteredTerminalVoltage       = 50;
			public const byte FilteredVoltageSense          = 51;
			public const byte FilteredLoadResistance        = 52;
			public const byte FilteredLoadWattage           = 53;
			public const byte FilteredHeaterTemperature     = 54;
			/// <summary>
			/// FaultResetRequest (64) is followed by seven consecutive members at 65 to 71, named
			/// as they stand.
			/// </summary>
			public const byte FaultResetRequest             = 64;
			public const byte Merics41						= 65;
			public const byte Merics42						= 66;
			public const byte Merics43						= 67;
			public const byte Merics44						= 68;
			public const byte Merics45						= 69;
			public const byte Merics46						= 70;
			public const byte Merics47						= 71;
		}

        /// <summary>
        /// Heater state values 0 to 8. 0 is Idle, so a zeroed value reads as idle.
        /// </summary>
        public class HeaterStates
        {
            /// <summary>
            /// The values run 0 to 8 without gaps. The two fault states, 4 and 6, sit among the
            /// other states rather than in a block of their own.
            /// </summary>
            public const byte HeaterStateIdle           = 0;
            public const byte HeaterStatePing           = 1;
            public const byte HeaterStateStartup        = 2;
            public const byte HeaterStateReady          = 3;
            public const byte HeaterStateStartupFault   = 4;
            public const byte HeaterStateRunning        = 5;
            public const byte HeaterStateRunningFault   = 6;
            public const byte HeaterStateDiagnostics    = 7;
            public const byte HeaterStateCalibration    = 8;
        }

        /// <summary>
        /// Member numbers for the Coe alarm group table. Group N starts at 17 + 4(N - 1), in the
        /// order Logic, Bus, Zone, Instance. For example, group 5 uses 33 to 36, and group 8 ends
        /// at 48.
        /// </summary>
        public class CoeAlarmGroupMembers
        {
            /// <summary>
            /// Members start at 17, the same start as the Coe member tables.
            /// </summary>
            public const byte Group1Logic               = 17;
            public const byte Group1Bus                 = 18;
            public const byte Group1Zone                = 19;
            public const byte Group1Instance            = 20;
            public const byte Group2Logic               = 21;
            public const byte Group2Bus                 = 22;
            public const byte Group2Zone                = 23;
            public const byte Group2Instance            = 24;
            public const byte Group3Logic               = 25;
            public const byte Group3Bus                 = 26;
            public const byte Group3Zone                = 27;
            public const byte Group3Instance            = 28;
            public const byte Group4Logic               = 29;
            public const byte Group4Bus                 = 30;
            public const byte Group4Zone                = 31;
            public const byte Group4Instance            = 32;
            public const byte Group5Logic               = 33;
            public const byte Group5Bus                 = 34;
            public const byte Group5Zone                = 35;
            public const byte Group5Instance            = 36;
            public const byte Group6Logic               = 37;
            public const byte Group6Bus                 = 38;
            public const byte Group6Zone                = 39;
            public const byte Group6Instance            = 40;
            public const byte Group7Logic               = 41;
            public const byte Group7Bus                 = 42;
            public const byte Group7Zone                = 43;
            public const byte Group7Instance            = 44;
            public const byte Group8Logic               = 45;
            public const byte Group8Bus                 = 46;
            public const byte Group8Zone                = 47;
            public const byte Group8Instance            = 48;
        }
		/// <summary>
		/// Text code values. Most fit in a byte (0 to 250). 0 is eTEXT_UNKNOWN, so a zeroed value
		/// reads as unknown.
		/// </summary>
		public class EnumValue
		{
			/// <summary>
			/// Each name maps to one code from 0 to 250 without gaps. Related names are not always
			/// adjacent, so look up each code by its name rather than by counting.
			/// </summary>
			public const byte eTEXT_UNKNOWN           = 0;
			public const byte eTEXT_2                 = 1;
			public const byte eTEXT_3                 = 2;
			public const byte eTEXT_50_HZ             = 3;
			public const byte eTEXT_60_HZ             = 4;
			public const byte eTEXT_ACTIVE            = 5;
			public const byte eTEXT_ALARM             = 6;
			public const byte eTEXT_ALARM_HIGH        = 7;
			public const byte eTEXT_ALARM_LOW         = 8;
			public const byte eTEXT_AMBIENT_ERROR     = 9;
			public const byte eTEXT_AUTO              = 10;
			public const byte eTEXT_B                 = 11;
			public const byte eTEXT_BLOCKED           = 12;
			public const byte eTEXT_BOTH              = 13;
			public const byte eTEXT_BUMPLESS          = 14;
			public const byte eTEXT_C                 = 15;
			/// <summary>
			/// The PROFILE_NN_STEP_X codes are scattered: 01 is 16, 04 is 19, 05 is 45, and 02 and
			/// 03 are 194 and 195. A profile number cannot be turned into its code by arithmetic.
			/// </summary>
			public const byte eTEXT_PROFILE_01_STEP_X = 16;
			public const byte eTEXT_CLOSE_ON_ALARM    = 17;
			public const byte eTEXT_COMPLETE          = 18;
			public const byte eTEXT_PROFILE_04_STEP_X = 19;
			public const byte eTEXT_COOL              = 20;
			public const byte eTEXT_CRITICAL          = 21;
			public const byte eTEXT_CURRENT           = 22;
			public const byte eTEXT_D                 = 23;
			public const byte eTEXT_DEVIATION_ALARM   = 24;
			public const byte eTEXT_CURRENT_PROCESS   = 25;
			public const byte eTEXT_E                 = 26;
			public const byte eTEXT_END               = 27;
			public const byte eTEXT_ERROR             = 28;
			public const byte eTEXT_EVENT             = 29;
			public const byte eTEXT_F                 = 30;
			public const byte eTEXT_FACTORY           = 31;
			public const byte eTEXT_FAIL              = 32;
			public const byte eTEXT_FIXED             = 33;
			public const byte eTEXT_FIXED_TIME_BASE   = 34;
			public const byte eTEXT_FLOW              = 35;
			public const byte eTEXT_HEAT              = 36;
			public const byte eTEXT_HIGH              = 37;
			public const byte eTEXT_HOME              = 38;
			public const byte eTEXT_HOURS             = 39;
			public const byte eTEXT_HUNDREDTHS        = 40;
			public const byte eTEXT_INACTIVE          = 41;
			public const byte eTEXT_ALARM_SET_POINT_LOW = 42;
			public const byte eTEXT_SECURITY_PAGE     = 43;
			public const byte eTEXT_INPUT_DRY_CONTACT = 44;
			public const byte eTEXT_PROFILE_05_STEP_X = 45;
			public const byte eTEXT_J                 = 46;
			public const byte eTEXT_HOLD              = 47;
			public const byte eTEXT_K                 = 48;
			public const byte eTEXT_LATCHING          = 49;
			public const byte eTEXT_UNUSED_STEP       = 50;
			public const byte eTEXT_LIMIT_HIGH        = 51;
			public const byte eTEXT_LIMIT_LOW         = 52;
			public const byte eTEXT_LOW               = 53;
			public const byte eTEXT_MANUAL            = 54;
			public const byte eTEXT_PROFILE_06_STEP_X = 55;
			public const byte eTEXT_MILLIVOLTS        = 56;
			public const byte eTEXT_MINUTES           = 57;
			public const byte eTEXT_N                 = 58;
			public const byte eTEXT_NO                = 59;
			public const byte eTEXT_NON_LATCHING      = 60;
			public const byte eTEXT_NONE              = 61;
			public const byte eTEXT_OFF               = 62;
			public const byte eTEXT_ON                = 63;
			public const byte eTEXT_ON_OFF            = 64;
			public const byte eTEXT_OPEN              = 65;
			public const byte eTEXT_OPEN_ON_ALARM     = 66;
			public const byte eTEXT_OSCILLATION       = 67;
			public const byte eTEXT_OUTPUT            = 68;
			public const byte eTEXT_OVER              = 69;
			public const byte eTEXT_PERCENT           = 70;
			public const byte eTEXT_PID               = 71;
			public const byte eTEXT_CURRENT_SET_POINT = 72;
			public const byte eTEXT_POWER             = 73;
			public const byte eTEXT_PRESSURE          = 74;
			public const byte eTEXT_PROCESS           = 75;
			public const byte eTEXT_PROCESS_ALARM     = 76;
			public const byte eTEXT_PROFILE           = 77;
			public const byte eTEXT_ALARM_SET_POINT_HIGH = 78;
			public const byte eTEXT_START_PROFILE     = 79;
			public const byte eTEXT_R                 = 80;
			public const byte eTEXT_RATE              = 81;
			public const byte eTEXT_RESET_LIMIT       = 82;
			public const byte eTEXT_PROFILE_07_STEP_X = 83;
			public const byte eTEXT_S                 = 84;
			public const byte eTEXT_SET_POINT         = 85;
			public const byte eTEXT_SETUP             = 86;
			public const byte eTEXT_SOAK              = 87;
			public const byte eTEXT_STARTUP           = 88;
			public const byte eTEXT_STEP              = 89;
			public const byte eTEXT_SWITCH_CONTROL_LOOP_OFF   = 90;
			public const byte eTEXT_TEST_SOURCE_SYSTEM        = 91;
			public const byte eTEXT_SWITCH_TO_MANUAL_CONTROL  = 92;
			public const byte eTEXT_T                 = 93;
			public const byte eTEXT_TENTHS            = 94;
			public const byte eTEXT_THERMOCOUPLE      = 95;
			public const byte eTEXT_THOUSANDTHS       = 96;
			public const byte eTEXT_ALARM_HYSTERESIS  = 97;
			public const byte eTEXT_TUNE              = 98;
			public const byte eTEXT_UNDER             = 99;
			public const byte eTEXT_USER              = 100;
			public const byte eTEXT_USER_SET_1        = 101;
			public const byte eTEXT_USER_SET_2        = 102;
			public const byte eTEXT_VARIABLE_TIME_BASE= 103;
			public const byte eTEXT_VOLTS             = 104;
			public const byte eTEXT_WHOLE             = 105;
			public const byte eTEXT_YES               = 106;
			public const byte eTEXT_IDLE              = 107;
			public const byte eTEXT_SILENCE           = 108;
			public const byte eTEXT_ACTION_REQUEST    = 109;
			public const byte eTEXT_OPEN_SET_POINT    = 110;
			public const byte eTEXT_TEST_SOURCE_COMMS = 111;
			public const byte eTEXT_MILLIAMPS         = 112;
			public const byte eTEXT_RTD_100_OHM       = 113;
			public const byte eTEXT_RTD_1000_OHM      = 114;
			public const byte eTEXT_RTD_500_OHM       = 115;
			public const byte eTEXT_JUMP_LOOP         = 116;
			public const byte eTEXT_PROFILE_08_STEP_X = 117;
			public const byte eTEXT_TIMEOUT           = 118;
			/// <summary>
			/// The WAITING_FOR_CROSS codes are 119 to 123, but eTEXT_WAITING_FOR_CROSS_3_NEG is
			/// 150.
			/// </summary>
			public const byte eTEXT_WAITING_FOR_CROSS_1_POS = 119;
			public const byte eTEXT_WAITING_FOR_CROSS_1_NEG = 120;
			public const byte eTEXT_WAITING_FOR_CROSS_2_POS = 121;
			public const byte eTEXT_WAITING_FOR_CROSS_2_NEG = 122;
			public const byte eTEXT_WAITING_FOR_CROSS_3_POS = 123;
			public const byte eTEXT_HALF_WAVE         = 124;
			public const byte eTEXT_INTERMITTENT      = 125;
			public const byte eTEXT_LIMIT             = 126;
			public const byte eTEXT_SHORTED           = 127;
			public const byte eTEXT_SYNCHRONIZED_VARIABLE_TIME_BASE  = 128;
			public const byte eTEXT_CLEAR             = 129;
			public const byte eTEXT_INPUT_ERROR_1_MESSAGE = 130;
			public const byte eTEXT_INPUT_ERROR_2_MESSAGE = 131;
			public const byte eTEXT_ALARM_1_MESSAGE   = 132;
			public const byte eTEXT_ALARM_2_MESSAGE   = 133;
			public const byte eTEXT_LIMIT_1_MESSAGE   = 134;
			public const byte eTEXT_TUNING_1_MESSAGE  = 135;
			public const byte eTEXT_RAMPING_1_MESSAGE = 136;
			public const byte eTEXT_DEVICE_ERROR_MESSAGE  = 137;
			public const byte eTEXT_OK                = 138;
			public const byte eTEXT_BAD_CAL_DATA      = 139;
			public const byte eTEXT_MEASUREMENT_ERROR = 140;
			public const byte eTEXT_RTD_ERROR         = 141;
			public const byte eTEXT_ANALOG_INPUT      = 142;
			public const byte eTEXT_TIME              = 143;
			public const byte eTEXT_WAIT_EVENT        = 144;
			public const byte eTEXT_PROFILE_09_STEP_X = 145;
			public const byte eTEXT_PAUSE             = 146;
			public const byte eTEXT_RESUME            = 147;
			public const byte eTEXT_TERMINATE         = 148;
			public const byte eTEXT_RUNNING           = 149;
			public const byte eTEXT_WAITING_FOR_CROSS_3_NEG  = 150;
			public const byte eTEXT_MEASURING_MAX_PEAK       = 151;
			public const byte eTEXT_MEASURING_MIN_PEAK       = 152;
			public const byte eTEXT_CALCULATING              = 153;
			public const byte eTEXT_CAL_IN_OFFSET     = 154;
			public const byte eTEXT_1K_POT            = 155;
			public const byte eTEXT_DISPLAY_UNITS     = 156;
			public const byte eTEXT_ADDRESS           = 157;
			public const byte eTEXT_AUTOTUNE          = 158;
			public const byte eTEXT_USER_CONTROL_MODE = 159;
			public const byte eTEXT_HEAT_POWER        = 160;
			public const byte eTEXT_COOL_POWER        = 161;
			public const byte eTEXT_INTEGRAL          = 162;
			public const byte eTEXT_DERIVATIVE        = 163;
			public const byte eTEXT_DEADBAND          = 164;
			public const byte eTEXT_HEAT_ALGORITHM    = 165;
			public const byte eTEXT_HEAT_PROPBAND     = 166;
			public const byte eTEXT_ON_OFF_HEAT_HYSTERESIS    = 167;
			public const byte eTEXT_COOL_ALGORITHM    = 168;
			public const byte eTEXT_COOL_PROPBAND     = 169;
			public const byte eTEXT_ON_OFF_COOL_HYSTERESIS    = 170;
			/// <summary>
			/// These six follow the heat-then-cool, P-I-D order of ControlLoopMembers 15 to 20, but
			/// at 171 to 176. MemberToString returns its own strings, not these codes.
			/// </summary>
			public const byte eTEXT_HEAT_PROPORTIONAL_TERM    = 171;
			public const byte eTEXT_HEAT_INTEGRAL_TERM        = 172;
			public const byte eTEXT_HEAT_DERIVATIVE_TERM      = 173;
			public const byte eTEXT_COOL_PROPORTIONAL_TERM    = 174;
			public const byte eTEXT_COOL_INTEGRAL_TERM        = 175;
			public const byte eTEXT_COOL_DERIVATIVE_TERM      = 176;
			public const byte eTEXT_RAMP_RATE                 = 177;
			public const byte eTEXT_SSR_FAULT                 = 178;
			public const byte eTEXT_SENSED_CURRENT            = 179;
			public const byte eTEXT_CUSTOM                    = 180;
			public const byte eTEXT_LIMIT_SET_POINT_LOW       = 181;
			public const byte eTEXT_LIMIT_SET_POINT_HIGH      = 182;
			public const byte eTEXT_LIMIT_HYSTERESIS          = 183;
			public const byte eTEXT_HEATER_FAULT              = 184;
			public const byte eTEXT_PROFILE_10_STEP_X         = 185;
			public const byte eTEXT_PROFILE_11_STEP_X         = 186;
			public const byte eTEXT_PROFILE_12_STEP_X         = 187;
			public const byte eTEXT_9600            		 = 188;
			public const byte eTEXT_19200            		 = 189;
			public const byte eTEXT_38400            		 = 190;
			public const byte eTEXT_EVEN            		   	 = 191;
			public const byte eTEXT_ODD            		   	 = 192;
			public const byte eTEXT_INPUT_VOLTAGE            = 193;
			public const byte eTEXT_PROFILE_02_STEP_X        = 194;
			public const byte eTEXT_PROFILE_03_STEP_X        = 195;
			public const byte eTEXT_START_PROFILE_NUMBER     = 196;
			public const byte eTEXT_RUI             		   	= 197;
			public const byte eTEXT_HOME_UPPER             	= 198;
			public const byte eTEXT_HOME_LOWER             	= 199;
			public const byte eTEXT_READ_SECURITY            = 200;
			public const byte eTEXT_WRITE_SECURITY           = 201;
			public const byte eTEXT_DISPLAY_INTENSITY        = 202;
			public const byte eTEXT_ACTION_PROMPT           	= 203;
			public const byte eTEXT_IGNORE            		= 204;
			public const byte eTEXT_TRU_TUNE_ENABLE          = 205;
			public const byte eTEXT_PROFILE_DISABLE          = 206;
			public const byte eTEXT_PROFILE_HOLD_RESUME      = 207;
			public const byte eTEXT_PROFILE_START_STOP       = 208;
			public const byte eTEXT_WAIT_PROCESS             = 209;
			public const byte eTEXT_WAIT_BOTH             	= 210;
			public const byte eTEXT_DASHES                  = 211;
			public const byte eTEXT_DUPLEX            		= 212;
			public const byte eTEXT_RETRANSMIT            	= 213;
			public const byte eTEXT_OUTPUT_CURVE1            = 214;
			public const byte eTEXT_OUTPUT_CURVE2            = 215;
			public const byte eTEXT_REMOTE_SP_ENABLE         = 216;
			public const byte eTEXT_LOCK_KEYPAD              = 217;
			public const byte eTEXT_FORCE_ALARM            	= 218;
			public const byte eTEXT_TRU_TUNE_DISABLE         = 219;
			public const byte eTEXT_ALL_LOOP_ALARM_OFF       = 220;
			public const byte eTEXT_OPEN_LOOP_ERROR          = 221;
			public const byte eTEXT_UNLOCK            		= 222;
			public const byte eTEXT_INPUT_ERROR            	= 223;
			public const byte eTEXT_ALARM_ERROR            	= 224;
			public const byte eTEXT_LIMIT_ERROR            	= 225;
			public const byte eTEXT_MODBUS_ADDRESS           =226;
			public const byte eTEXT_LOAD_USER_SET            = 227;
			public const byte eTEXT_LOCK				= 228;
			public const byte eTEXT_THERMISTOR			= 229;
			public const byte eTEXT_COMPARE				= 230;
			public const byte eTEXT_COUNTER				= 231;
			/// <summary>
			/// eTEXT_UNUSED_01 (232) and eTEXT_UNUSED_02 (237) are assigned names within the range.
			/// PROFILE_EVENT_A to D are 233 to 236, and E to H are 247 to 250.
			/// </summary>
			public const byte eTEXT_UNUSED_01			= 232;
			public const byte eTEXT_PROFILE_EVENT_A		= 233;
			public const byte eTEXT_PROFILE_EVENT_B		= 234;
			public const byte eTEXT_PROFILE_EVENT_C		= 235;
			public const byte eTEXT_PROFILE_EVENT_D		= 236;
			public const byte eTEXT_UNUSED_02			= 237;
			public const byte eTEXT_LINEARIZATION		= 238;
			public const byte eTEXT_LOGIC				= 239;
			public const byte eTEXT_MATH				= 240;
			public const byte eTEXT_PV					= 241;
			public const byte eTEXT_SET_POINT_CLOSED	= 242;
			public const byte eTEXT_SET_POINT_OPEN		= 243;
			public const byte eTEXT_TIMER				= 244;
			public const byte eTEXT_VARIABLE			= 245;
			public const byte eTEXT_NOT_SOURCED			= 246;
			public const byte eTEXT_PROFILE_EVENT_E		= 247;
			public const byte eTEXT_PROFILE_EVENT_F		= 248;
			public const byte eTEXT_PROFILE_EVENT_G		= 249;
			/// <summary>
			/// eTEXT_PROFILE_EVENT_H (250) is the highest code that fits in a byte. 251 to 255 are
			/// unassigned.
			/// </summary>
			public const byte eTEXT_PROFILE_EVENT_H		= 250;
			/// <summary>
			/// These three values are above 255, so they are declared ushort. A code held in a byte
			/// can never equal them; compare using ushort or int.
			/// </summary>
			public const ushort eTEXT_STALE				= 1617;
			/// <summary>
			/// eTEXT_DNET (10087) is listed before eTEXT_ETHERNET (10085). The three ushort codes
			/// are neither consecutive nor in numeric order.
			/// </summary>
			public const ushort eTEXT_DNET 				= 10087;
			public const ushort eTEXT_ETHERNET 			= 10085;
		}
	}

}
