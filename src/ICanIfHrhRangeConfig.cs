/*
 * One CAN identifier range within an HRH. The lower bound is nullable, so it can be left unset,
 * while the upper bound is a plain long that always holds a value. The format enumeration chooses
 * standard or extended identifiers for the whole range. The interface itself does not require the
 * lower bound to be at most the upper bound.
 */
namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    using System.ComponentModel;

    using torneTec.CmnEcuConfigBaseServices;

    public interface ICanIfHrhRangeConfig : IModuleContainer
    {
        #region attributes

        [Description("Lower CAN Identifier of a receive CAN L-PDU for identifier range definition, in which all CAN Ids shall pass the software filtering.")]
        long? CanIfRxPduLowerCanId { get; set; }

        [Description("Specifies whether a configured Range of CAN Ids shall only consider standard CAN Ids or extended CAN Ids.")]
        EnumCanIfRxPduRangeCanIdType CanIfRxPduRangeCanIdType { get; set; }

        [Description("Upper CAN Identifier of a receive CAN L-PDU for identifier range definition, in which all CAN Ids shall pass the software filtering.")]
        long CanIfRxPduUpperCanId { get; set; }

        #endregion

        #region containers
        #endregion

        #region  references
        #endregion
    }
}
