/*
 * Configuration for one CAN transceiver driver as seen by the CAN Interface: a read-write wakeup
 * switch plus a getter-only list of transceiver handle references.
 */
using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    #region CanIfTransceiver Drivers (CanTrcv) Configuration

    /// <summary>
    /// This container contains implementation specific parameters of the CAN Interface.
    /// </summary>
    /// <remarks>Description in AUTOSAR: CanIfTransceiverDrvCfg</remarks>
    public interface ICanIfTransceiverDrvConfig : IModuleContainer
    {
        [Description("This parameter defines if a respective transceiver of the referenced CAN Transceiver Driver modules is queriable for wake up events.\r\n\r\n" +
                     "                                True: Enabled\r\n" +
                     "                                False: Disabled")]
        bool CanIfTrcvWakeupSupport
        {
            get; set;
        }

        /// <summary>
        /// Like the other references in this model, the handles are strings inside an IParameters
        /// list, so one container can name several transceivers.
        /// </summary>
        [Description("Logical handle of the underlying CAN transceiver to be served by the CAN Interface.")]
        IParameters<string> CanIfTrcvIdRef
        {
            get;
        }
    }

    #endregion
}
