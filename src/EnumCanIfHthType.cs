/*
 * Transmit handle kind: BASIC_CAN is 0 and FULL_CAN is 1.
 */
namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    using System.ComponentModel;

    [Description("Transmission method of the corresponding HTH.")]
    public enum EnumCanIfHthType
    {
        BASIC_CAN,

        FULL_CAN
    }
}
