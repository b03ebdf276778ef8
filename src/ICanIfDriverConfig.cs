/*
 * Settings that apply to all underlying CAN drivers. Five boolean switches turn notification and
 * cancellation features on or off. Two references, to the driver and to the init HOH
 * configuration, are held as plain strings, not as typed containers. Unlike the controller
 * settings, this is a single container on the root, not a collection.
 */
namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    using System.ComponentModel;

    using torneTec.CmnEcuConfigBaseServices;

    public interface ICanIfDriverConfig : IModuleContainer
    {
        #region attributes

        /// <summary>
        /// The five switches are independent booleans, and none of them depends on another in this
        /// interface.
        /// </summary>
        [Description("Selects whether BusOff indication notification is supported.\r\n\r\n                                True: Enabled\r\n                                False: Disabled")]
        bool CanIfBusoffNotification { get; set; }

        [Description("Selects whether receive indication notification is supported.\r\n\r\n                                True: Enabled\r\n                                False: Disabled")]
        bool CanIfReceiveIndication { get; set; }

        [Description("Selects whether transmit cancellation is supported.\r\n\r\n                                True: Enabled\r\n                                False: Disabled")]
        bool CanIfTransmitCancellation { get; set; }

        [Description("Selects whether transmit confirmation notification is supported.")]
        bool CanIfTxConfirmation { get; set; }

        [Description("Selects whether wakeup indication notification is supported.\r\n\r\n                                True: Enabled\r\n                                False: Disabled")]
        bool CanIfWakeupNotification { get; set; }

        #endregion

        #region containers
        #endregion

        #region  references

        /// <summary>
        /// Stored as a string, so no type checking links it to a driver module at this level.
        /// </summary>
        [Description("CAN Interface Driver Reference.\r\n\r\n                                This reference can be used to get any information (Ex. Driver Name, Vendor ID) from the CAN driver.\r\n\r\n                                The CAN Driver name can be derived from the ShortName of the CAN driver module.")]
        string CanIfDriverNameRef { get; set; }

        [Description("Reference to the Init Hoh Configuration")]
        string CanIfInitHohConfigRef { get; set; }

        #endregion
    }
}
