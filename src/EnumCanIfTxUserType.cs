/*
 * Transmit confirmation target. The four members are numbered implicitly from 0, CAN_NM, through
 * 3, PDUR, in declared order.
 */
namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    using System.ComponentModel;

    [Description("This parameter defines the type of the transmit confirmation call-out called to the corresponding upper layer the used TargetTxPduId belongs to.")]
    public enum EnumCanIfTxUserType
    {
        CAN_NM,

        CAN_TP,

        CDD,

        PDUR
    }
}
