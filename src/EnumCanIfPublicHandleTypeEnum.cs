/*
 * Selects the width of the hardware handle type. Implicit numbering makes UINT16 0 and UINT8 1, so
 * the numbers do not follow the widths.
 */
namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    using System.ComponentModel;

    [Description("This parameter is used to configure the Can_HwHandleType. The Can_HwHandleType represents the hardware object handles of a CAN hardware unit. For CAN hardware units with more than 255 HW objects the extended range shall be used (UINT16).")]
    public enum EnumCanIfPublicHandleTypeEnum
    {
        UINT16,

        UINT8
    }
}
