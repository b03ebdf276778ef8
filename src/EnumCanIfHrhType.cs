/*
 * Receive handle kind. With implicit numbering BASIC_CAN is 0 and FULL_CAN is 1.
 */
namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    using System.ComponentModel;

    [Description("Defines the HRH type i.e, whether its a BasicCan or FullCan. If BasicCan is configured, software filtering is enabled.")]
    public enum EnumCanIfHrhType
    {
        BASIC_CAN,

        FULL_CAN
    }
}
