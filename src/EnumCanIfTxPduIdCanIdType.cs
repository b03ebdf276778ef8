/*
 * Transmit PDU identifier format. With implicit numbering EXTENDED_CAN is 0 and STANDARD_CAN is 1.
 */
namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    using System.ComponentModel;

    [Description("CAN Identifier of transmit CAN L-PDUs used by the CAN Driver for CAN L-PDU transmission.")]
    public enum EnumCanIfTxPduIdCanIdType
    {
        EXTENDED_CAN,

        STANDARD_CAN
    }
}
