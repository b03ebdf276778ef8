/*
 * Chooses the upper-layer module for validated wakeup events. The members take implicit values,
 * CDD 0 and ECUM 1, so reordering them renumbers them.
 */
namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    using System.ComponentModel;

    [Description("This parameter defines the upper layer (UL) module to which the notifications about positive former requested wake up sources have to be routed via <User_ValidateWakeupEvent>. If parameter CANIF_WAKEUP_CHECK_VALIDATION_API is disabled, this parameter cannot be configured.")]
    public enum EnumCanIfDispatchUserValidateWakeupEventUL
    {
        CDD,

        ECUM
    }
}
