/*
 * Receive PDU identifier format. With implicit numbering EXTENDED_CAN is 0 and STANDARD_CAN is 1.
 */
namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    using System.ComponentModel;

    [Description("CAN Identtifier of receive CAN L-PDUs used by the CAN Driver for CAN L-PDU reception.")]
    public enum EnumCanIfRxPduIdCanIdType
    {
        EXTENDED_CAN,

        STANDARD_CAN
    }
}
