/*
 * Holds one received packet: its source address, frame type, length, identifier, and a 512-byte
 * buffer allocated per instance.
 */
using Talvevan.MelreNor.Watbus;

namespace Talvevan.MelreNor.Watbus.Connection
{
  class ReceivePacketInfo
  {
    internal byte sourceAddress;
    internal WatbusLinkFrameType frameType;
    internal int packetLength;
    internal byte[] packet;
    internal uint packetId;

    public ReceivePacketInfo()
    {
      packet = new byte[512];
    }
  }
}
