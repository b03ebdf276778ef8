/*
 * Callout routing shared by all drivers. Two callouts are described, each by a pair: a function
 * name string and an enumeration that picks the upper-layer module. The name's meaning depends on
 * the module chosen in its pair, so the two properties of a pair must be kept consistent when
 * either is edited. The container has neither child containers nor references.
 */
namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    using System.ComponentModel;

    using torneTec.CmnEcuConfigBaseServices;

    public interface ICanIfDispatchConfig : IModuleContainer
    {
        #region attributes

        /// <summary>
        /// Paired with CanIfDispatchUserCtrlBusOffUL. The name is free text only when that value is
        /// CDD, per its description.
        /// </summary>
        [Description("This parameter defines the name of <User_ControllerBusOff>. This parameter depends on the parameter CANIF_USERCTRLBUSOFF_UL. If CANIF_USERCTRLBUSOFF_UL equals CAN_SM the name of <User_ControllerBusOff> is fixed. If CANIF_USERCTRLBUSOFF_UL equals CDD, the name of <User_ControllerBusOff> is selectable.")]
        string CanIfDispatchUserCtrlBusOffName { get; set; }

        [Description("This parameter defines the upper layer (UL) module to which the notifications of all ControllerBusOff events from the CAN Driver modules have to be routed via <User_ControllerBusOff>. There is no possibility to configure no upper layer (UL) module as the provider of <User_ControllerBusOff>.")]
        EnumCanIfDispatchUserCtrlBusOffUL CanIfDispatchUserCtrlBusOffUL { get; set; }

        /// <summary>
        /// Paired with CanIfDispatchUserValidateWakeupEventUL. The name is free text only when that
        /// value is CDD, per its description.
        /// </summary>
        [Description("This parameter defines the name of <User_ValidateWakeupEvent>.  This parameter depends on the parameter CANIF_USERVALIDATEWAKEUPEVENT_UL. CANIF_USERVALIDATEWAKEUPEVENT_UL equals ECUM the name of \r\n                                <User_ValidateWakeupEvent> is fixed. CANIF_USERVALIDATEWAKEUPEVENT_UL  equals CDD, the name of <User_ValidateWakeupEvent> is selectable. If parameter CANIF_WAKEUP_CHECK_VALIDATION_API is disabled, no \r\n                                <User_ValidateWakeupEvent> API can be configured.")]
        string CanIfDispatchUserValidateWakeupEventName { get; set; }

        [Description("This parameter defines the upper layer (UL) module to which the notifications about positive former requested wake up sources have to be routed via <User_ValidateWakeupEvent>. If parameter CANIF_WAKEUP_CHECK_VALIDATION_API is disabled, this parameter cannot be configured.")]
        EnumCanIfDispatchUserValidateWakeupEventUL CanIfDispatchUserValidateWakeupEventUL { get; set; }

        #endregion

        #region containers
        #endregion

        #region  references
        #endregion
    }
}
