/*
 * Settings for one CAN controller, as one entry of the root's controller collection. CanIfCtrlId
 * and CanIfCtrlPollingSampleTime are nullable, so code reading them must handle an unset value.
 * The baud rate and the wakeup flag are plain value types. The driver reference is held as a
 * string name, not as a typed container.
 */
namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    using System.ComponentModel;

    using torneTec.CmnEcuConfigBaseServices;

    public interface ICanIfControllerConfig : IModuleContainer
    {
        #region attributes

        [Description("This parameter defines if a respective controller of the referenced CAN Driver modules is queriable for wake up events.\r\n                                True: Enabled\r\n                                False: Disabled")]
        bool CanIfCtrlWakeupSupport { get; set; }

        [Description("This parameter defines the unique controller id.")]
        long? CanIfCtrlId { get; set; }

        [Description("This parameter defines the transmission baud rate in bits per second of the CAN controller.")]
        long CanIfCtrlTransferBaudRate { get; set; }

        [Description("This parameter defines the name of the channel the controller is connected to.")]
        string CanIfCtrlConnectedChannelName { get; set; }

        [Description("This parameter defines a sample time which is required only in polling mode. This defines the sample time of the task which shall collect the received data from the controller.")]
        double? CanIfCtrlPollingSampleTime { get; set; }

        #endregion

        #region  references

        [Description("Refers to the CAN Driver Name to which the controller belongs to. This parameter refers to CanIfDriverConfig container.\r\nThis reference parameter is not supported due to a missing implementation of the CAN basic software module.")]
        string CanIfDriverNameRef { get; set; }

        #endregion
    }
}
