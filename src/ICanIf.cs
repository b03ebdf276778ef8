/*
 * Root of the CAN Interface module configuration, with seven sections. Controllers and dispatch
 * callouts are repeatable container collections, while the other five are single containers.
 * DefinitionRef ties the interface to the simulator's own definition path, and
 * RefinedDefinitionRef names the standard definition it refines. The code generator fetches an
 * instance by definition reference and passes it, together with the EcuC configuration, to the
 * CanIfConfiguration constructor.
 */
namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    using System.ComponentModel;

    using torneTec.CmnEcuConfigBaseServices;

    [DefinitionRef("/torneTec_Sim/CanIf")]
    [RefinedDefinitionRef("/AUTOSAR/CanIf")]
    public interface ICanIf : IModule
    {
        #region containers

        [Description("This container contains the configuration (parameters) of all addressed CAN controllers by each underlying CAN driver.")]
        IContainers<ICanIfControllerConfig> CanIfControllerConfig { get; }

        [Description("Callout functions with respect to the upper layers. This callout functions defined in this container are common to all configured underlying CAN Drivers / CAN Transceiver Drivers.\r\nNOTE: These callouts are not supported by all platforms.")]
        IContainers<ICanIfDispatchConfig> CanIfDispatchConfig { get; }

        [Description("Configuration parameters for all the underlying CAN drivers are aggregated under this container.")]
        ICanIfDriverConfig CanIfDriverConfig { get; }

        [Description("This container contains the init parameters of the CAN Interface.")]
        ICanIfInitConfiguration CanIfInitConfiguration { get; }

        [Description("This container contains the private configuration (parameters) of the CAN Interface.")]
        ICanIfPrivateConfiguration CanIfPrivateConfiguration { get; }

        [Description("This container contains the public configuration (parameters) of the CAN Interface.")]
        ICanIfPublicConfiguration CanIfPublicConfiguration { get; }

        [Description("This container contains the configuration (parameters) of all addressed CAN transceivers by each underlying CAN Transceiver Driver.")]
        ICanIfTransceiverDrvConfig CanIfTransceiverDrvConfig { get; }

        #endregion

        #region  references
        #endregion
    }
}
