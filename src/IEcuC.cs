/*
 * Models the EcuC module as the holder of all Com-Stack PDUs: IEcuC holds PduCollection elements,
 * each holding IPdu entries that carry a bit length and an optional frame mapping reference.
 */
using System.Collections.Generic;
using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
  [DefinitionRef("/torneTec_Sim/EcuC")]
  [RefinedDefinitionRef("/AUTOSAR/EcuC")]
  public interface IEcuC : IModule
  {
    [Description("Collection of all Pdu objects flowing through the Com-Stack.")]
    IContainers<IPduCollection> PduCollection { get; }
  }

  public interface IPdu : IModuleContainer
  {
    /// <summary>
    /// Measured in bits, so an 8-byte CAN payload is 64 here.
    /// </summary>
    [Description("Length in bits of the Pdu.")]
    long PduLength { get; set; }

    [Description("Optional reference to the PduToFrameMapping from the SystemTemplate which this Pdu represents.")]
    string SysTPduToFrameMappingRef { get; set; }
  }

  public interface IPduCollection : IModuleContainer
  {
    [Description("One Pdu flowing through the COM-Stack.\r\n" +
                 "                                This Pdu is used by all Com-Stack modules to aggree on referencing the same Pdu.")]
    IContainers<IPdu> Pdu { get; }
  }
}
