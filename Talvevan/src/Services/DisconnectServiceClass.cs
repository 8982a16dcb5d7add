/*
 * Clears connection settings on a device by queueing single-byte parameter writes through
 * TransManagerRef, which must be set before any write. RemoveConnection picks a clear routine by
 * device type. Each routine calls Write once per class, member and instance. Write builds a USINT
 * parameter, and WriteParam turns it into a "WriteSingle" transaction addressed to the device's
 * EtherCAT or Watbus endpoint. Responses go to WriteSingleResponse, which does nothing with them.
 */
using System;
using Talvevan.Services;

namespace Talvevan.Services
{
	class DisconnectServiceClass
	{
		public		TransactionManagerClass TransManagerRef;

		/// <summary>
		/// Does nothing when ModelNumber is null. Only "RMZ" breaks out of the switch; every other
		/// type returns inside it, so RMZToo has an effect only for RMZ devices. Unknown types do
		/// nothing, and "AC4" shares ClearATS.
		/// </summary>
		public void RemoveConnection(DeviceClass Device, bool RMZToo)
		{
			if(Device.DeviceInfo.ModelNumber == null) return;

			switch(Device.Type)
			{
				case "RMZ": break;
				case "RME": ClearRME(Device); return;
				case "RMG": ClearRMG(Device); return;
				case "RMU": ClearRMUH(Device); return;
				case "RMC": ClearRMC(Device); return;
				case "RMS": ClearRMS(Device); return;
				case "RMH": ClearRMH(Device); return;
				case "PED": ClearPED(Device); return;
				case "ATS": ClearATS(Device); return;
				case "AC4": ClearATS(Device); return;
				case "BRK": return;
				case "RMT": return;
				
				default: return;
			}
			if(RMZToo) ClearRMZ(Device);
		}
	
		/// <summary>
		/// For instances 1 to 4, writes 61, 1 and 0 to members 5, 6 and 12 of class 6. ClearRMG
		/// uses the same sequence.
		/// </summary>
		public void ClearRMZ(DeviceClass Device)
		{
			byte ndx;
			
			for(ndx=1; ndx<=4; ndx++)
			{
				Write(Device, 6, 5, ndx, 61);
				Write(Device, 6, 6, ndx, 1);
				Write(Device, 6, 12, ndx, 0);
			}
		}

		public void ClearRMG(DeviceClass Device)
		{
			byte ndx;
			
			for(ndx=1; ndx<=4; ndx++)
			{
				Write(Device, 6, 5, ndx, 61);
				Write(Device, 6, 6, ndx, 1);
				Write(Device, 6, 12, ndx, 0);
			}
		}

		public void ClearPED(DeviceClass Device)
		{
			byte ndx=0;
			
			while(ndx < 4)
			{
				ndx++;
			}
		}

		public void ClearATS(DeviceClass Device)
		{
			byte ndx=0;
			
			while(ndx < 4)
			{
				ndx++;
			}
		}

		public void ClearRMUH(DeviceClass Device)
		{
			byte ndx=0;
			
			while(ndx < 4)
			{
				ndx++;
			}
		}

		/// <summary>
		/// For instances 1 to 24, sets class 6 members 5, 6 and 12 to 61, 1 and 0, and class 18
		/// members 2, 4 and 19 to 61, 1 and 0. That queues 144 writes. ClearRMC, ClearRMS and
		/// ClearRMH queue the same sequence.
		/// </summary>
		public void ClearRME(DeviceClass Device)
		{
			byte ndx;
			
			for(ndx=1; ndx<=24; ndx++)
			{
				Write(Device, 6, 5, ndx, 61);
				Write(Device, 6, 6, ndx, 1);
				Write(Device, 6, 12, ndx, 0);

				Write(Device, 18, 2, ndx, 61);
				Write(Device, 18, 4, ndx, 1);
				Write(Device, 18, 19, ndx, 0);
			}
		}

		public void ClearRMC(DeviceClass Device)
		{
			byte ndx;
			
			for(ndx=1; ndx<=24; ndx++)
			{
				Write(Device, 6, 5, ndx, 61);
				Write(Device, 6, 6, ndx, 1);
				Write(Device, 6, 12, ndx, 0);

				Write(Device, 18, 2, ndx, 61);
				Write(Device, 18, 4, ndx, 1);
				Write(Device, 18, 19, ndx, 0);
			}
		}

		public void ClearRMS(DeviceClass Device)
		{
			byte ndx;
			
			for(ndx=1; ndx<=24; ndx++)
			{
				Write(Device, 6, 5, ndx, 61);
				Write(Device, 6, 6, ndx, 1);
				Write(Device, 6, 12, ndx, 0);

				Write(Device, 18, 2, ndx, 61);
				Write(Device, 18, 4, ndx, 1);
				Write(Device, 18, 19, ndx, 0);
			}
		}

		public void ClearRMH(DeviceClass Device)
		{
			byte ndx;
			
			for(ndx=1; ndx<=24; ndx++)
			{
				Write(Device, 6, 5, ndx, 61);
				Write(Device, 6, 6, ndx, 1);
				Write(Device, 6, 12, ndx, 0);

				Write(Device, 18, 2, ndx, 61);
				Write(Device, 18, 4, ndx, 1);
				Write(Device, 18, 19, ndx, 0);
			}
		}

	/// <summary>
	/// Builds a one-byte parameter, with WriteValue filled through both its Byte and UInt16 views.
	/// </summary>
	private void Write(DeviceClass Dev, byte Class, byte Member, byte Instance, byte Value)
	{
		ParameterClass Param = new ParameterClass();
		
		Param.Class = Class;
		Param.Member = Member;
		Param.Instance = Instance;
		Param.WriteValue.Byte = Value;
		Param.WriteValue.UInt16 = Value;
		Param.DataType = "USINT";

		WriteParam(Dev, Param);
	}	

	/// <summary>
	/// Copies the zone address, and copies the EtherCAT fixed address only when an EtherCAT device
	/// is present. A Watbus device uses the first entry of WatbusConnections, so that list needs at
	/// least one entry.
	/// </summary>
	private void WriteParam(DeviceClass Dev, ParameterClass Param)
	{
		Transaction Trans = new Transaction(); 

		if(Dev == null) return;

		Trans.Address = Dev.DeviceInfo.Zone;
		Trans.EcatDevice = Dev.EtherCATDevice;
		if(Trans.EcatDevice != null) Trans.EcatAddress = Dev.EtherCATDevice.FixedAddress;
		Trans.WatbusDevice = Dev.WatbusDevice;
		if(Trans.WatbusDevice != null) Trans.Connection = Dev.WatbusConnections[0];

		Trans.Param = Param;

		Trans.Command = "WriteSingle";

		// Maps the parameter's type name to a transaction data type and the matching value field.
		// Any type not listed falls back to UWord using the UInt16 view.
		if(Param.DataType == "REAL")
		{
			Trans.DataType = "Float";
			Trans.FloatValue = Param.WriteValue.Float;
		}
		else if(Param.DataType =="ENUM")
		{
			Trans.DataType = "WideEnum";
			Trans.UWordValue = Param.WriteValue.UInt16;
		}
		else if(Param.DataType =="ENUM8")
		{
			Trans.DataType = "Enum";
			Trans.ByteValue = Param.WriteValue.Byte;
		}
		else if(Param.DataType == "USINT")
		{
			Trans.DataType = "UByte";
			// Write fills both the Byte and UInt16 views, so this cast yields the value it was
			// given.
			Trans.ByteValue = (byte)Param.WriteValue.UInt16;
		}
		else if(Param.DataType == "UINT")
		{
			Trans.DataType = "UWord";
			Trans.UWordValue = Param.WriteValue.UInt16;
		}
		else if(Param.DataType == "UDINT")
		{
			Trans.DataType = "ULong";
			Trans.ULongValue = Param.WriteValue.UInt32;
		}
		else if(Param.DataType == "BOOL")
		{
			Trans.DataType = "UByte";
			Trans.ByteValue = (byte)Param.WriteValue.UInt16;
		}
		else
		{
			Trans.DataType = "UWord";
			Trans.UWordValue = Param.WriteValue.UInt16;
		}

		Trans.Instance = Param.Instance;
		Trans.Class = Param.Class;
		Trans.Member = Param.Member;
		// Each instance adds 16 to the base index. For example, instance 3 gives base + 0x20, and
		// instance 1 gives the base itself.
		Trans.CoeIndex = (UInt16)(Param.CoeIndex + ((Param.Instance-1) * 16));
		Trans.CoeSubIndex = Param.CoeSubIndex;
		Trans.ReadCallback = new Callback(WriteSingleResponse);
		Trans.PriorityWrite = 1;

		TransManagerRef.QueueRequest(Trans);
	}

	private void WriteSingleResponse(Transaction Trans)
	{
	}

	}
}
