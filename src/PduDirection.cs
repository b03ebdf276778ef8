/*
 * Two-way PDU direction with fixed values, receive 0 and transmit 1.
 */
namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
  public enum PduDirection
  {
    Receive = 0,
    Transmit = 1,
  }
}
