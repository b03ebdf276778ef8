/*
 * Declares the module's private settings as one IModuleContainer interface with read-write
 * properties for the DLC check switch, the transmit buffer count and the software filter choice,
 * each described by its Description attribute.
 */
using System;
using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    #region CanIf Private Configuration 

    /// <summary>
    /// This container is the collection of general parameters of the CAN Interface.
    /// </summary>
    /// <remarks>Description in AUTOSAR: CanIfPrivateCfg</remarks>
    public interface ICanIfPrivateConfiguration : IModuleContainer
    {
        [Description("Selects whether the DLC check is supported.\r\n\r\n" +
                     "                                True: Enabled\r\n" +
                     "                                False: Disabled")]
        bool CanIfDlcCheck
        {
            get; set;
        }

        /// <summary>
        /// The default named in the description is a symbol, not a number; the long property itself
        /// carries no default and no upper bound, so both 0 and values above the Tx PDU count can
        /// be stored.
        /// </summary>
        [Description("Defined the number of L-PDU elements for the transmit buffering. The Tx L-PDU buffers shall be used to store an L-PDU once for each different L-PDU handle.\r\n" +
                     "                                Range: 0..max. number of Tx L-PDUs to be used.\r\n\r\n" +
                     "                                Default Value: NUMBER_OF_TX_PDUS")]
        long CanIfNumberOfTxBuffers
        {
            get; set;
        }

        [Description("Selects the desired software filter mechanism for reception only.\r\n" +
                     "                                Each implemented software filtering method is identified by this enumeration number.\r\n\r\n" +
                     "                                Range: Types implemented software filtering methods")]
        EnumCanIfSoftwareFilterType CanIfSoftwareFilterType
        {
            get; set;
        }
    }

    #endregion
}
