/*
 * Software filter method for reception. The four members are numbered implicitly from 0 in
 * declared order: BINARY 0, INDEX 1, LINEAR 2, TABLE 3.
 */
namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    using System.ComponentModel;

    [Description("Selects the desired software filter mechanism for reception only.\r\n                                Each implemented software filtering method is identified by this enumeration number.\r\n\r\n                                Range: Types implemented software filtering methods")]
    public enum EnumCanIfSoftwareFilterType
    {
        BINARY,

        INDEX,

        LINEAR,

        TABLE
    }
}
