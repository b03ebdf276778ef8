/*
 * Identifier format of an HRH range. With implicit numbering EXTENDED is 0 and STANDARD is 1.
 */
namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    using System.ComponentModel;

    [Description("Specifies whether a configured Range of CAN Ids shall only consider standard CAN Ids or extended CAN Ids.")]
    public enum EnumCanIfRxPduRangeCanIdType
    {
        EXTENDED,

        STANDARD
    }
}
