/*
 * Two transmit PDU kinds. With no explicit values, DYNAMIC is 0 and STATIC is 1.
 */
namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    using System.ComponentModel;

    [Description("Defines the type of each transmit CAN L-PDU.")]
    public enum EnumCanIfCanTxPduType
    {
        DYNAMIC,

        STATIC
    }
}
