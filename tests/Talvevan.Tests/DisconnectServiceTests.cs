using System.Linq;
using Talvevan.Services;
using Xunit;

namespace Talvevan.Tests
{
  public class DisconnectServiceTests
  {
    [Fact]
    public void ClearingAnRmgWritesSixtyOneOneAndZero()
    {
      TransactionManagerClass manager = new TransactionManagerClass();
      DisconnectServiceClass service = new DisconnectServiceClass();
      service.TransManagerRef = manager;

      service.ClearRMG(new DeviceClass());

      Transaction[] sent = manager.WatbusClient.PriorityTxQueue.ToArray();
      manager.Terminate();
      Assert.Equal(12, sent.Length);
      Assert.All(sent, t => Assert.Equal("WriteSingle", t.Command));
      Assert.Equal(new ushort[] { 61, 1, 0 }, sent.Take(3).Select(t => t.UWordValue));
      Assert.Equal(new byte[] { 5, 6, 12 }, sent.Take(3).Select(t => t.Member));
    }
  }
}
