/*
 * Read-only, flattened view of one CAN Interface PDU with no setters, gathering its identity, CAN
 * framing data, target and linked controllers in one place.
 */
using System.Collections.Generic;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
  public interface ICanIfPdu
  {
    string Identifier { get; }
    long HandleId { get; }
    long CanId { get; }
    PduDirection Direction { get; }
    long Dlc { get; }
    string TargetPduName { get; }
    string FunctionCall { get; }
    bool IsExtended { get; }
    string GlobalIdentifier { get; }
    long Length { get; }
    List<ICanIfController> Controllers { get; }
  }
}
