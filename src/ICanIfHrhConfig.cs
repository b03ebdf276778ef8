/*
 * One hardware receive handle. The handle kind and a software-filter switch sit beside any number
 * of CAN identifier ranges. The ranges are child containers, and each one holds a lower bound, an
 * upper bound and an identifier format. The controller and the driver-side HRH object are named
 * through string references. DefinitionRef and RefinedDefinitionRef give the simulator path and
 * the standard path that this container maps to.
 */
namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    using System.ComponentModel;

    using torneTec.CmnEcuConfigBaseServices;

    [DefinitionRef("/torneTec_Sim/CanIf/CanIfConfigSet/CanIfInitCfg/CanIfInitHohCfg/CanIfHrhCfg/")]
    [RefinedDefinitionRef("/AUTOSAR/CanIf/CanIfConfigSet/CanIfInitCfg/CanIfInitHohCfg/CanIfHrhCfg/")]
    public interface ICanIfHrhConfig : IModuleContainer
    {
        #region attributes

        [Description("Defines the HRH type i.e, whether its a BasicCan or FullCan. If BasicCan is configured, software filtering is enabled.")]
        EnumCanIfHrhType CanIfHrhType { get; set; }

        [Description("Selects the hardware receive objects by using the HRH range/list from CAN Driver configuration to define, for which HRH a software filtering has to be performed at during receive processing.\r\n\r\n                                                True: Software filtering is enabled\r\n                                                False: Software filtering is enabled")]
        bool CanIfSoftwareFilterHrh { get; set; }

        #endregion

        #region containers

        /// <summary>
        /// Any number of ranges may be configured for the same HRH, including none.
        /// </summary>
        [Description("Defines the parameters required for configuraing multiple CANID ranges  for a given same HRH.")]
        IContainers<ICanIfHrhRangeConfig> CanIfHrhRangeConfig { get; }

        #endregion

        #region  references

        /// <summary>
        /// Both references are strings, so resolving them to the controller and to the driver
        /// object happens outside this interface.
        /// </summary>
        [Description("Reference to controller Id to which the HRH belongs to. A controller can contain one or more HRHs.")]
        string CanIfCanControllerHrhIdRef { get; set; }

        [Description("The parameter refers to a particular HRH object in the CAN Driver Module configuration.\r\n\r\n                                                The HRH id is unique in a given CAN Driver. The HRH Ids are defined in the CAN Driver Module and hence it is derived from CAN Driver Configuration.")]
        string CanIfHrhIdSymRef { get; set; }

#endregion
    }
}
