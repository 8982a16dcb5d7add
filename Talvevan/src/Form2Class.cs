/*
 * Plain data holders for a form's grid and device view: a set of Int32 values named after device
 * readings, a set of fault flags, one device's readings, limits and state, and the location and
 * value of a grid cell. The classes have no behaviour beyond their fields.
 */
using System;
using System.Windows.Forms;
using System.Runtime;


namespace Talvevan
{
   /// <summary>
   /// One Int32 per reading or setting name. The constructor leaves every field at 0.
   /// </summary>
   internal class ColIndexClass
   {
      public Int32 Loop;
      public Int32 SP;
      public Int32 PV;
      public Int32 Resistance;
      public Int32 R_Expected;
      public Int32 ResMin;
      public Int32 ResMax;
      public Int32 R_Baseline;
      public Int32 ResShiftMax;
      public Int32 ResShiftMin;
      public Int32 Current;
      public Int32 CurrentMax;
      public Int32 CurrentMin;
      public Int32 Leakage;
      public Int32 LeakageMax;
      public Int32 LeakageMin;
      public Int32 Voltage;
      public Int32 Power;
      public Int32 MaxPower;
      public Int32 Wattage;
      public Int32 State;
      public Int32 DesiredState;
      public Int32 StartState;
      public Int32 Faults;
      public Int32 FaultEnables;
      public Int32 WarningEnables;

      public ColIndexClass()
      {
      }
   }

   /// <summary>
   /// One flag per fault condition. All flags start false, including None.
   /// </summary>
   internal class FaultIndicatorClass
   {
      public bool None;
      public bool HeaterOpen;
      public bool ShortedOutput;
      public bool CurrentHigh;
      public bool CurrentLow;
      public bool ResShiftLow;
      public bool ResShiftHigh;
      public bool ResOutOfSpecHigh;
      public bool ResOutOfSpecLow;
      public bool LeakageHigh;
      public bool LeakageLow;
      public bool FetOverTemp;
      public bool FetShortedOn;

      public FaultIndicatorClass()
      {
      }

   }

   /// <summary>
   /// Readings, limits and baselines for one device, plus its state bytes and fault words.
   /// </summary>
   internal class LineHeatDeviceDataClass
   {
      public byte Instance;
      public float Pv;
      public float Sp;
      public float Power;
      public float Resistance;
      public float ResMin;
      public float ResMax;
      public float ResShiftMax;
      public float ResShiftMin;
      public float Current;
      public float CurrentMax;
      public float CurrentMin;
      public float Leakage;
      public float LeakageMax;
      public float LeakageMin;
      public float Voltage;
      public float Wattage;
      public float MaxPower;
      public float MinPower;

      public float OverTemp;
      public float CurrentBaseline;
      public float ResistanceBaseline;
      public float LeakageBaseline;
      public float ExpectedResistance;

      public byte State;
      public byte DesiredState;
      public byte StartState;
      /// <summary>
      /// A 32-bit fault word, while the two enable masks below are 16 bits wide.
      /// </summary>
      public UInt32 Faults;
      public UInt16 FaultEnables;
      public UInt16 WarningEnables;

      public FaultIndicatorClass FaultsIndication;

      public LineHeatDeviceDataClass()
      {
         // Creates the flag set here so FaultsIndication is never null on a new object.
         FaultsIndication = new FaultIndicatorClass();
      }
   }



   /// <summary>
   /// Used for holding information about a datagridview cell
   /// </summary>
   internal class MaskBuilderCellClass
   {
      /// <summary>
      /// Ties a grid cell to an Instance and Item, and keeps the cell's text and a numeric value
      /// side by side.
      /// </summary>
      public int Instance;
      public int Item;
      public DataGridViewCell Cell;
      public String ValueString;
      public UInt32 Value;

      public MaskBuilderCellClass()
      {
      }
   }
}
