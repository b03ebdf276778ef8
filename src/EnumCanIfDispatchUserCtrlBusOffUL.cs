/*
 * Chooses the upper-layer module for bus-off notifications. The members take implicit values,
 * CAN_SM 0 and CDD 1, so reordering them renumbers them.
 */
namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    using System.ComponentModel;

    [Description("This parameter defines the upper layer (UL) module to which the notifications of all ControllerBusOff events from the CAN Driver modules have to be routed via <User_ControllerBusOff>. There is no possibility to configure no upper layer (UL) module as the provider of <User_ControllerBusOff>.")]
    public enum EnumCanIfDispatchUserCtrlBusOffUL
    {
        CAN_SM,

        CDD
    }
}
