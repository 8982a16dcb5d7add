// Stand-in for one or more Watbus controllers (devices), used because there is no hardware here.
// It plays the devices behind the library's Ethernet link on 127.0.0.1 over UDP.
//
// Datagram (both directions): bytes 0-3 transaction id (uint32, big-endian), byte 4 zone,
// bytes 5.. the Watbus message (ADU). A reply carries the request's transaction id and zone and
// goes back to the sender's endpoint. A zone without a device gets no answer at all, and neither
// do Reset (03 EF ...) and ChangeZone (a write of class 0x11 member 1). Requests are answered one
// at a time, in the order they arrive.
//
// Usage:
//   DeviceStandIn [--port N] [--data DIR] [--device ZONE:PARTNUMBER[:NAME]]... [--devices FILE] [--verbose]
// FILE holds one "zone,partnumber[,name]" per line ('#' starts a comment). Without --device and
// --devices the default set is an RMZ at zone 1 and an RMG at zone 2. DIR holds the program's
// Parameters_<TYPE>.csv templates (default: a "data" folder next to the exe, else the first
// Talvevan/data found above the exe, else the current directory).

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace DeviceStandIn
{
    /// <summary>
    /// Turns command-line options into a list of (zone, part number, name) entries, using two
    /// default devices when none are given, then loads one DeviceTemplate per device type, shared
    /// by devices of the same type, and builds a SimDevice for each zone, rejecting a second device
    /// at an occupied zone. Argument and setup errors end the program with code 2 and a failed bind
    /// with code 1. Serve then loops without end, giving each datagram's message to the device
    /// registered under its zone byte. After the device handles a request, any zone change it
    /// recorded moves it to the new key in the devices dictionary, unless another device already
    /// holds that zone. Only then is the reply sent, and it still carries the old zone byte copied
    /// from the request.
    /// </summary>
    internal static class Program
    {
        static int port = 50100;
        static string dataDir;
        static bool verbose;
        static readonly List<Tuple<int, string, string>> deviceSpecs = new List<Tuple<int, string, string>>();
        static readonly Dictionary<int, SimDevice> devices = new Dictionary<int, SimDevice>();

        static int Main(string[] args)
        {
            try
            {
                ParseArgs(args);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("DeviceStandIn: " + ex.Message);
                Console.Error.WriteLine("usage: DeviceStandIn [--port N] [--data DIR] [--device ZONE:PARTNUMBER[:NAME]]... [--devices FILE] [--verbose]");
                return 2;
            }

            if (deviceSpecs.Count == 0)
            {
                deviceSpecs.Add(Tuple.Create(1, "RMZ4-1204-AAAA", "RMZ zone 1"));
                deviceSpecs.Add(Tuple.Create(2, "RMG4-0000-AAAA", "RMG zone 2"));
            }
            if (dataDir == null) dataDir = FindDataDir();

            try
            {
                Dictionary<string, DeviceTemplate> templates = new Dictionary<string, DeviceTemplate>();
                foreach (var spec in deviceSpecs)
                {
                    string type = DeviceTemplate.TypeOf(spec.Item2);
                    DeviceTemplate t;
                    if (!templates.TryGetValue(type, out t))
                    {
                        t = DeviceTemplate.Load(dataDir, type);
                        templates.Add(type, t);
                    }
                    if (devices.ContainsKey(spec.Item1))
                        throw new ArgumentException("two devices at zone " + spec.Item1);
                    devices.Add(spec.Item1, new SimDevice(spec.Item1, spec.Item2, spec.Item3, t));
                    Console.Error.WriteLine("zone {0}: {1} ({2}, {3} classes)", spec.Item1, spec.Item2, Path.GetFileName(t.FileName), t.Classes.Count);
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("DeviceStandIn: " + ex.Message);
                return 2;
            }

            UdpClient udp;
            try
            {
                udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
            }
            catch (SocketException ex)
            {
                Console.Error.WriteLine("DeviceStandIn: cannot bind 127.0.0.1:{0}: {1}", port, ex.Message);
                return 1;
            }

            Console.Out.WriteLine("listening on 127.0.0.1:" + port);
            Console.Out.Flush();

            Serve(udp);
            return 0;
        }

        static void Serve(UdpClient udp)
        {
            while (true)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] datagram;
                try
                {
                    datagram = udp.Receive(ref from);
                }
                catch (SocketException ex)
                {
                    // e.g. an ICMP "port unreachable" from a client that went away; keep serving.
                    if (verbose) Console.Error.WriteLine("receive: " + ex.Message);
                    continue;
                }
                if (datagram.Length < 6) continue;

                int zone = datagram[4];
                byte[] adu = new byte[datagram.Length - 5];
                Array.Copy(datagram, 5, adu, 0, adu.Length);

                SimDevice dev;
                if (!devices.TryGetValue(zone, out dev))
                {
                    if (verbose) Console.Error.WriteLine("zone {0} <- {1}  (no device, no answer)", zone, Hex(adu));
                    continue;
                }

                byte[] reply;
                try
                {
                    reply = dev.Handle(adu);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("zone {0}: error handling {1}: {2}", zone, Hex(adu), ex);
                    continue;
                }

                if (verbose) Console.Error.WriteLine("zone {0} <- {1}", zone, Hex(adu));

                if (dev.RequestedZone != 0)
                {
                    int newZone = dev.RequestedZone;
                    dev.RequestedZone = 0;
                    if (newZone != zone && devices.ContainsKey(newZone))
                        Console.Error.WriteLine("zone {0}: change to zone {1} refused, zone in use", zone, newZone);
                    else if (newZone != zone)
                    {
                        devices.Remove(zone);
                        dev.Zone = newZone;
                        devices.Add(newZone, dev);
                        Console.Error.WriteLine("zone {0}: {1} moved to zone {2}", zone, dev.PartNumber, newZone);
                    }
                }

                if (reply == null) continue;

                byte[] outgoing = new byte[5 + reply.Length];
                Array.Copy(datagram, 0, outgoing, 0, 5);   // same transaction id and zone
                Array.Copy(reply, 0, outgoing, 5, reply.Length);
                if (verbose) Console.Error.WriteLine("zone {0} -> {1}", zone, Hex(reply));
                try
                {
                    udp.Send(outgoing, outgoing.Length, from);
                }
                catch (SocketException ex)
                {
                    if (verbose) Console.Error.WriteLine("send: " + ex.Message);
                }
            }
        }

        static void ParseArgs(string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                switch (a)
                {
                    case "--port":
                        port = int.Parse(Next(args, ref i, a));
                        if (port < 1 || port > 65535) throw new ArgumentException("bad port " + port);
                        break;
                    case "--data":
                        dataDir = Next(args, ref i, a);
                        break;
                    case "--device":
                        {
                            string s = Next(args, ref i, a);
                            string[] p = s.Split(new[] { ':' }, 3);
                            if (p.Length < 2) throw new ArgumentException("--device wants ZONE:PARTNUMBER[:NAME], got " + s);
                            AddSpec(p[0], p[1], p.Length > 2 ? p[2] : null, s);
                        }
                        break;
                    case "--devices":
                        {
                            string file = Next(args, ref i, a);
                            foreach (string raw in File.ReadAllLines(file))
                            {
                                string line = raw;
                                int hash = line.IndexOf('#');
                                if (hash >= 0) line = line.Substring(0, hash);
                                line = line.Trim();
                                if (line.Length == 0) continue;
                                string[] p = line.Split(new[] { ',' }, 3);
                                if (p.Length < 2) throw new ArgumentException(file + ": want zone,partnumber[,name], got " + raw);
                                AddSpec(p[0], p[1], p.Length > 2 ? p[2] : null, raw);
                            }
                        }
                        break;
                    case "--verbose":
                    case "-v":
                        verbose = true;
                        break;
                    case "--help":
                    case "-h":
                        throw new ArgumentException("help");
                    default:
                        throw new ArgumentException("unknown argument " + a);
                }
            }
        }

        static void AddSpec(string zoneText, string part, string name, string source)
        {
            int zone;
            if (!int.TryParse(zoneText.Trim(), out zone) || zone < 1 || zone > 255)
                throw new ArgumentException("bad zone in '" + source + "'");
            part = part.Trim();
            if (part.Length < 3) throw new ArgumentException("bad part number in '" + source + "'");
            deviceSpecs.Add(Tuple.Create(zone, part, name == null ? null : name.Trim()));
        }

        static string Next(string[] args, ref int i, string option)
        {
            if (i + 1 >= args.Length) throw new ArgumentException(option + " needs a value");
            return args[++i];
        }

        static string FindDataDir()
        {
            string exeDir = AppDomain.CurrentDomain.BaseDirectory;
            string beside = Path.Combine(exeDir, "data");
            if (HasTemplates(beside)) return beside;
            DirectoryInfo d = new DirectoryInfo(exeDir);
            for (int up = 0; d != null && up < 10; up++, d = d.Parent)
            {
                string candidate = Path.Combine(d.FullName, "Talvevan", "data");
                if (HasTemplates(candidate)) return candidate;
            }
            return Directory.GetCurrentDirectory();
        }

        static bool HasTemplates(string dir)
        {
            return Directory.Exists(dir) && Directory.GetFiles(dir, "Parameters_*.csv").Length > 0;
        }

        static string Hex(byte[] b)
        {
            StringBuilder sb = new StringBuilder(b.Length * 3);
            foreach (byte x in b) sb.AppendFormat("{0:X2} ", x);
            return sb.ToString().TrimEnd();
        }
    }
}
