/*
 * Describes bus endpoints and hands out connections to them. WatbusLocation identifies an endpoint
 * by interface, location string and unique ID, and WatbusInterface names an interface type; each
 * compares, hashes and tests equality on a single string. On first use, the static WatbusFactory
 * registers with the Ethernet link class, and with the USB and serial link classes when their
 * library files are present in the working directory, then initializes them. Each link's
 * location-change event rebuilds one combined location list under a lock and raises
 * AllAvailableLocationsChanged. GetWatbusConnection opens a link for a location and wraps it in a
 * WatbusConnection, falling back to an Unconnected_Connection.
 */
using System;
using Talvevan.MelreNor.Watbus;
using Talvevan.MelreNor.Watbus.Connection;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;

// Factory Class responsible for creating Watbus related classes
namespace Talvevan.MelreNor.Watbus.Connection
{
  /// <summary>
  /// Ordering, equality and hash code all use UniqueID alone, so two locations with the same
  /// UniqueID but different Location or Description are equal.
  /// </summary>
  public class WatbusLocation : IComparable
  {
    public string Description { get; set; }
    public string Location { get; set; }
    public string UniqueID { get; set; }
    public InterfaceType Interface { get; set; }
    public string DiscoveryString { get; set; }

    public WatbusLocation(InterfaceType myInterface, string mylocation, string myDescription, string myUniqueID, string myDiscoveryString)
    {
      Interface = myInterface;
      Location = mylocation;
      Description = myDescription;
      UniqueID = myUniqueID;
      DiscoveryString = myDiscoveryString;
    }

    /// <summary>
    /// Builds a new object with the same five property values; the strings are shared, which is
    /// harmless because strings are immutable.
    /// </summary>
    public WatbusLocation(WatbusLocation copy)
      : this(copy.Interface, copy.Location, copy.Description, copy.UniqueID, copy.DiscoveryString)
    {

    }

    /// <summary>
    /// Casts without a check: an argument that is not a WatbusLocation throws InvalidCastException,
    /// and null throws when its UniqueID is read. String.Compare orders a null UniqueID before any
    /// non-null one.
    /// </summary>
    public int CompareTo(object obj)
    {
      WatbusLocation location = (WatbusLocation)obj;
      return String.Compare(UniqueID, location.UniqueID);
    }
    /// <summary>
    /// Runtime types must match exactly, so a subclass instance never equals a base instance; past
    /// that check, equality is CompareTo returning 0.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (obj == null || GetType() != obj.GetType())
        return false;

      // Might be able to just return the result, but this is clearer.
      if (CompareTo(obj) == 0)
        return true;
      else
        return false;
    }
    /// <summary>
    /// Throws NullReferenceException when UniqueID is null.
    /// </summary>
    public override int GetHashCode()
    {
      return this.UniqueID.GetHashCode();
    }

    /// <summary>
    /// Shows Description, not the location string or the ID.
    /// </summary>
    public override String ToString()
    {
      return this.Description;
    }
  }

  /// <summary>
  /// Ordered, compared and hashed by Description only, so two entries with the same text but
  /// different InterfaceType are equal.
  /// </summary>
  public class WatbusInterface : IComparable
  {
    public string Description { get; set; }
    public InterfaceType Interface { get; set; }

    public WatbusInterface(InterfaceType myInterface, string myDescription)
    {
      Interface = myInterface;
      Description = myDescription;
    }

    public WatbusInterface()
    {
      Interface = InterfaceType.Serial;
      Description = "";
    }

    public override String ToString()
    {
      return Description;
    }

    public int CompareTo(object obj)
    {
      WatbusInterface other = (WatbusInterface)obj;
      return String.Compare(Description, other.Description);
    }

    public override bool Equals(object obj)
    {
      // If parameter is null return false.
      if (obj == null || GetType() != obj.GetType())
        return false;

      // Might be able to just return the result, but this is clearer.
      if (CompareTo(obj) == 0)
        return true;
      else
        return false;
    }

    public override int GetHashCode()
    {
      return this.Description.GetHashCode();
    }

  }

  public static class WatbusFactory
  {
    /// <summary>
    /// Lock object held by GetWatbusConnection around each CanOpenPort check and link construction.
    /// </summary>
    private static string lockVariable = "Lock";
    /// <summary>
    /// Stays empty when GetEntryAssembly returns null.
    /// </summary>
    private static string assemblyVersion = string.Empty;

    /// <summary>
    /// Runs once, before the first use of any WatbusFactory member.
    /// </summary>
    static WatbusFactory()
    {
      Assembly asm = Assembly.GetEntryAssembly();
      if (asm != null)
      {
        assemblyVersion = asm.GetName().Version.Major + "." +
                            asm.GetName().Version.Minor + "." +
                            asm.GetName().Version.Build;
      }
      Enet.AvailableLocationsChanged += AvailableLocations_CollectionChanged;

      // File.Exists with a bare name checks the current working directory; either the 64-bit or
      // the plain name enables the interface. The resulting flag gates connection, listing and
      // interface queries in this class.
      if (File.Exists("UsbLink64.dll") || File.Exists("UsbLink.dll"))
      {
        usbExists = true;
        Usb.AvailableLocationsChanged += AvailableLocations_CollectionChanged;
      }
      if (File.Exists("SerialLink64.dll") || File.Exists("SerialLink.dll"))
      {
        serialExists = true;
        Serial.AvailableLocationsChanged += AvailableLocations_CollectionChanged;
      }

      // The handlers are attached before the Init calls, so a change event raised during Init
      // already rebuilds the combined list.
      Enet.Init();

      if (usbExists)
        Usb.Init();

      if (serialExists)
        Serial.Init();
    }

    /// <summary>
    /// Has no body; calling it still forces the static constructor to run first, which initializes
    /// the link classes.
    /// </summary>
    public static void Init()
    {

    }

    /// <summary>
    /// Interface values other than the three listed are ignored. The USB and serial times are set
    /// even when their library files were not found.
    /// </summary>
    public static void SetScanPortTime(InterfaceType myInterface, int milliseconds)
    {
      switch (myInterface)
      {
        case InterfaceType.Ethernet:
          Enet.PortScanTimeMs = milliseconds;
          break;
        case InterfaceType.Usb:
          Usb.PortScanTimeMs = milliseconds;
          break;
        case InterfaceType.Serial:
          Serial.PortScanTimeMs = milliseconds;
          break;
      }
    }

    /// <summary>
    /// Unlike the setter, an unlisted interface throws ArgumentException here.
    /// </summary>
    public static int GetScanPortTime(InterfaceType myInterface)
    {
      int ret_value = 0;
      switch (myInterface)
      {
        case InterfaceType.Ethernet:
          ret_value = Enet.PortScanTimeMs;
          break;
        case InterfaceType.Usb:
          ret_value = Usb.PortScanTimeMs;
          break;
        case InterfaceType.Serial:
          ret_value = Serial.PortScanTimeMs;
          break;
        default:
          throw new ArgumentException("Not supported InterfaceType");
      }
      return ret_value;
    }

    /// <summary>
    /// Never returns null. It returns an Unconnected_Connection when the interface is unlisted, its
    /// library file was absent, CanOpenPort refuses the location, or, for Ethernet only, the new
    /// link reports it is not open. A null location throws.
    /// </summary>
    public static IWatbusData GetWatbusConnection(WatbusLocation myLocation)
    {
      IWatbusData ret_value = new Unconnected_Connection();

      IWatbusLink link = null;

      switch (myLocation.Interface)
      {
        case InterfaceType.Ethernet:
           // Holding lockVariable makes the CanOpenPort check and the link construction one step
           // with respect to other GetWatbusConnection calls.
           lock (lockVariable)
          {
            if (Enet.CanOpenPort(myLocation.Location))
            {
              link = new Enet(myLocation.Location);
              if (link.IsOpen)
              {
                ret_value = new WatbusConnection(link);
              }
              else
              {
                link = null;
              }
            }
          }

          break;

        case InterfaceType.Usb:
          if (usbExists)
          {
            lock (lockVariable)
            {
              if (Usb.CanOpenPort(myLocation.Location))
              {
                // USB and serial links are wrapped as soon as they are constructed, without the
                // IsOpen check that Ethernet uses.
                link = new Usb(myLocation.Location);
                ret_value = new WatbusConnection(link);
              }
            }
          }
          break;
        case InterfaceType.Serial:
          if (serialExists)
          {
            lock (lockVariable)
            {
              if (Serial.CanOpenPort(myLocation.Location))
              {
                link = new Serial(myLocation.Location);
                ret_value = new WatbusConnection(link);
              }
            }
          }
          break;
      }
      return ret_value;
    }

    /// <summary>
    /// Builds a temporary location with an empty description, unique ID and discovery string; the
    /// other overload reads only Interface and Location.
    /// </summary>
    public static IWatbusData GetWatbusConnection(InterfaceType connectionInterface, string connectionLocation)
    {
      
      return GetWatbusConnection(new WatbusLocation(connectionInterface, connectionLocation, "", "", ""));
    }


    /// <summary>
    /// Combined Ethernet, USB and serial locations, rebuilt whole by
    /// AvailableLocations_CollectionChanged and guarded by lockAllAvailableLocations.
    /// </summary>
    private static List<WatbusLocation> myAvailableLocations = new List<WatbusLocation>();

    /// <summary>
    /// Returns a new list copied under the lock, so callers can iterate or change it while a
    /// rebuild runs; the WatbusLocation objects inside are shared, not copied.
    /// </summary>
    public static List<WatbusLocation> AllAvailableLocations
    {
      get
      {
        List<WatbusLocation> ret_val;

        lock (lockAllAvailableLocations)
        {
          ret_val = new List<WatbusLocation>(myAvailableLocations);
        }

        return ret_val;
      }
    }


    private static event EventHandler myAvailableLocationsChanged;
    /// <summary>
    /// The custom accessors update the backing delegate without a lock. Each loop reads the current
    /// delegate, builds the combined or reduced one, and retries if CompareExchange finds that
    /// another thread changed it in the meantime. Delegates are immutable, so a failed exchange
    /// loses nothing.
    /// </summary>
    public static event EventHandler AllAvailableLocationsChanged
    {
      add
      {
        EventHandler oldHandler, newHandler;
        do
        {
          oldHandler = myAvailableLocationsChanged;
          newHandler = (EventHandler)Delegate.Combine(oldHandler, value);
        }
        while (Interlocked.CompareExchange<EventHandler>(
                  ref myAvailableLocationsChanged, newHandler, oldHandler) != oldHandler);
      }
      remove
      {
        EventHandler oldHandler, newHandler;
        do
        {
          oldHandler = myAvailableLocationsChanged;
          newHandler = (EventHandler)Delegate.Remove(oldHandler, value);
        }
        while (Interlocked.CompareExchange<EventHandler>(
                  ref myAvailableLocationsChanged, newHandler, oldHandler) != oldHandler);
      }
    }


    static object lockAllAvailableLocations = new object();
    /// <summary>
    /// Handles every link's AvailableLocationsChanged and ignores the sender and args. It clears
    /// the list and refills it from the link classes in Ethernet, USB, serial order, so a change on
    /// any one interface rebuilds all of them.
    /// </summary>
    private static void AvailableLocations_CollectionChanged(object sender, EventArgs e)
    {
      lock (lockAllAvailableLocations)
      {
        myAvailableLocations.Clear();
        myAvailableLocations.AddRange(Enet.AvailableLocations);
        if (usbExists)
          myAvailableLocations.AddRange(Usb.AvailableLocations);
        if (serialExists)
          myAvailableLocations.AddRange(Serial.AvailableLocations);
      }
      // Raised after the lock is released, with a null sender and empty args; handlers can read
      // the new list through AllAvailableLocations.
      if (myAvailableLocationsChanged != null)
      {
        myAvailableLocationsChanged(null, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Set only by the static constructor, from the library-file check.
    /// </summary>
    private static bool serialExists = false;
    private static bool usbExists = false;

    /// <summary>
    /// Returns the link class's list as it is given, with no copy made here. A missing library or
    /// an unlisted interface gives a new empty list.
    /// </summary>
    public static List<WatbusLocation> AvailableLocations(InterfaceType desiredInterface)
    {
      List<WatbusLocation> ret_val;
      switch (desiredInterface)
      {
        case InterfaceType.Ethernet:
          ret_val = Enet.AvailableLocations;
          break;
        case InterfaceType.Usb:
          if (usbExists)
            ret_val = Usb.AvailableLocations;
          else
            ret_val = new List<WatbusLocation>();
          break;
        case InterfaceType.Serial:
          if (serialExists)
            ret_val = Serial.AvailableLocations;
          else
            ret_val = new List<WatbusLocation>();
          break;
        default:
          ret_val = new List<WatbusLocation>();
          break;
      }

      return ret_val;
    }

    /// <summary>
    /// Lists interfaces that currently have at least one location, in Serial, USB, Ethernet order.
    /// For example, with no serial library and two Ethernet hosts, the result is one "Ethernet"
    /// entry.
    /// </summary>
    public static List<WatbusInterface> AvailableInterfaces()
    {
      List<WatbusInterface> ret_val = new List<WatbusInterface>();

      if (serialExists)
        if (Serial.AvailableLocations.Count > 0)
        {
          ret_val.Add(new WatbusInterface(InterfaceType.Serial, "Serial"));
        }

      if (usbExists)
        if (Usb.AvailableLocations.Count > 0)
        {
          ret_val.Add(new WatbusInterface(InterfaceType.Usb, "USB"));
        }

      if (Enet.AvailableLocations.Count > 0)
      {
        ret_val.Add(new WatbusInterface(InterfaceType.Ethernet, "Ethernet"));
      }

      return ret_val;
    }
    /// <summary>
    /// Entry assembly version as Major.Minor.Build, or empty when there is no entry assembly.
    /// </summary>
    public static string Version
    {
      get
      {
        return assemblyVersion;
      }
    }

    /// <summary>
    /// Only Ethernet locations are forwarded; locations on other interfaces are ignored without
    /// error.
    /// </summary>
    public static void AddLocation(WatbusLocation Location)
    {
      switch (Location.Interface)
      {
        case (InterfaceType.Ethernet):
          Enet.AddLocation(Location);
          break;
      }
    }

    /// <summary>
    /// Always adds to the Ethernet link class and returns the location it returns.
    /// </summary>
    public static WatbusLocation AddLocation(string HostNameOrAddress, string Description)
    {
      return Enet.AddLocation(HostNameOrAddress, Description);
    }

    /// <summary>
    /// As with AddLocation, only Ethernet removals are forwarded.
    /// </summary>
    public static void RemoveLocation(WatbusLocation Location)
    {
      switch (Location.Interface)
      {
        case (InterfaceType.Ethernet):
          Enet.RemoveLocation(Location);
          break;
      }
    }
  }
}
