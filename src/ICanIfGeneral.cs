/*
 * Declares the CAN Interface configuration model as interfaces over IModuleContainer, one per
 * configuration container, and each property's meaning is carried in its Description attribute.
 * ICanIfPublicConfiguration holds module-wide switches. ICanIfInitConfiguration is the root of the
 * per-PDU tree, exposing collections of receive PDUs, transmit PDUs and per-driver HOH setups.
 * Each ICanIfInitHohConfig in turn groups HRH and HTH collections, and each receive PDU can hold
 * CAN identifier ranges. Scalar settings are read-write, while collections and multi-valued
 * references expose only getters, and links between containers, such as a PDU to its HTH or HRH,
 * are strings rather than object references.
 */
using System;
using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    #region CanIf General

    /// <summary>
    /// This container is the collection of general parameters of the CAN Interface.
    /// </summary>
    /// <remarks>Description in AUTOSAR: CanIfPublicCfg</remarks>
    public interface ICanIfPublicConfiguration : IModuleContainer
    {
        /// <summary>
        /// The Description texts keep their embedded "\r\n" breaks and the leading spaces of each
        /// continuation line, so any tool that displays them shows that whitespace as is.
        /// </summary>
        [Description("Configuration parameter to enable/disable the API to poll for Tx \r\n" +
                     "                                Confirmation state.")]
        bool CanIfPublicTxConfirmPollingSupport { get; set; }

        [Description("Selects support for multiple CAN Drivers.\r\n\r\n" +
                     "                                True: Enabled\r\n" +
                     "                                False: Disabled")]
        bool CanIfMultipleDriverSupport
        {
            get; set;
        }

        /// <summary>
        /// Declared as a plain long with no bounds check, so the lower limit of 1 given in the
        /// description is not enforced here; 0 or a negative count can be stored unless an
        /// implementation rejects it.
        /// </summary>
        [Description("Number of served CAN hardware units.\r\n\r\n" +
                     "                                Range: 1..max. number of underlying supported CAN Hardware units")]
        long CanIfNumberOfCanHwUnits
        {
            get; set;
        }

        [Description("Enables and disables the development error detection and notification mechanism.\r\n\r\n" +
                     "                                True: Enabled\r\n" +
                     "                                False: Disabled")]
        bool CanIfDevErrorDetect
        {
            get; set;
        }

        /// <summary>
        /// The choice follows the object count per hardware unit: a unit with 300 hardware objects
        /// exceeds the 255 that the description sets as the limit for the normal range, so it needs
        /// the extended 16-bit range.
        /// </summary>
        [Description("This parameter is used to configure the Can_HwHandleType. The Can_HwHandleType represents the hardware object handles of a CAN hardware unit. For CAN hardware units with more than 255 HW objects the extended range shall be used (UINT16).")]
        EnumCanIfPublicHandleTypeEnum CanIfPublicHandleTypeEnum
        {
            get; set;
        }
       
        /// <summary>
        /// A plain bool, unlike the per-PDU CanIfTxPduPnFilterPdu in ICanIfTxPduConfig, which is
        /// nullable and so can also express that no filter PDU is configured.
        /// </summary>
        [Description("Selects support of Partial Networking features in CanIf.\r\n" +
                     "                                True: Enabled\r\n" +
                     "                                False:  Disabled")]
        bool CanIfPublicPnSupport { get; set; }

        [Description("Enables and disables the API for reading the received L-PDU data.\r\n\r\n" +
                     "                                True: Enabled\r\n" +
                     "                                False: Disabled")]
        bool CanIfReadRxPduNotifyStatusApi
        {
            get; set;
        }
       
        [Description("Enables and disables the API for reading the notification status of transmit and receive L-PDUs.\r\n\r\n" +
                     "                                True: Enabled\r\n" +
                     "                                False: Disabled")]
        bool CanIfReadTxPduNotifyStatusApi
        {
            get; set;
        }

        /// <summary>
        /// Module-wide switch alongside the per-PDU CanIfReadRxPduData flag of ICanIfRxPduConfig;
        /// no member here ties the two together, so keeping them consistent is left to the code
        /// that fills or reads the configuration.
        /// </summary>
        [Description("Enables / Disables the API CanIf_ReadRxPduData() for reading received L-PDU data.\r\n\r\n" +
                     "                                True: Enabled\r\n" +
                     "                                False: Disabled")]
        bool CanIfReadRxPduDataApi
        {
            get; set;
        }
        
        /// <summary>
        /// Not linked in code to CanIfNumberOfDynamicCanTXPduIds of ICanIfInitConfiguration; both
        /// are set independently.
        /// </summary>
        [Description("Enables and disables the API for reconfiguration of the  CAN Identifier for each Transmit L-PDU.\r\n\r\n" +
                     "                                True: Enabled\r\n" +
                     "                                False: Disabled")]
        bool CanIfSetDynamicTxIdApi
        {
            get; set;
        }

        [Description("Selects support for wake up validation\r\n" +
                     "                                True: Enabled\r\n" +
                     "                                False: Disabled")]
        bool CanIfPublicWakeupCheckValidSupport
        {
            get; set;
        }

        [Description("Enables and disables the API  for reading the version information about the CAN Interface.\r\n\r\n" +
                     "                                True: Enabled\r\n" +
                     "                                False: Disabled")]
        bool CanIfVersionInfoApi
        {
            get; set;
        }       
    }

    /// <summary>
    /// This container is a collection of all CAN L-PDUs used by the CAN Interface.
    /// </summary>
    /// <remarks>Description in AUTOSAR: CanIfInitCfg</remarks>
    public interface ICanIfInitConfiguration : IModuleContainer
    {
        /// <summary>
        /// Holds the name of a constant as text, not the configuration object itself;
        /// CanIfRefConfigSet in ICanIfInitHohConfig is a similar string at the per-driver level.
        /// </summary>
        [Description("Selects the CAN Interface specific configuration setup. This type of the external data structure shall contain the post build initialization data for the CAN Interface for all underlying CAN Dirvers.\r\n\r\n" +
                     "                                constant to CanIf_ConfigType")]
        string CanIfConfigSet
        {
            get; set;
        }

        /// <summary>
        /// The counts are stored apart from the CanIfRxPduConfig and CanIfTxPduConfig collections
        /// and are not derived from them, so they can differ: three Rx PDU containers with this
        /// value set to 2 are accepted by the type.
        /// </summary>
        [Description("Total number of CanRxPduIds to be handled.\r\n\r\n" +
                     "                                Range: 0..max number of defined CanRxPduIds")]
        long CanIfNumberOfCanRxPduIds
        {
            get; set;
        }

        [Description("Total number of CanTxPduIds to be handled.\r\n\r\n" +
                     "                                Range: 0..max number of defined CanTxPduIds")]
        long CanIfNumberOfCanTXPduIds
        {
            get; set;
        }

        [Description("Total number of dynamic CanTxPduIds to be handled.\r\n\r\n" +
                     "                                Range: 0..max. nember of defined CanTxPduIds")]
        long CanIfNumberOfDynamicCanTXPduIds
        {
            get; set;
        }

        /// <summary>
        /// Getter only and multi-valued: the returned IParameters&lt;string&gt; holds controller
        /// references as strings, and the interface offers no way to replace the instance itself.
        /// </summary>
        [Description("Reference to the Init Controller Configuration.")]
        IParameters<string> CanIfInitControllerRef
        {
            get;
        }

        /// <summary>
        /// Entry to the per-PDU tree; each ICanIfRxPduConfig element can in turn carry its own
        /// CanIfRxPduCanIdRange collection.
        /// </summary>
        [Description("This container contains the configuration (parameters) of each receive CAN L-PDU.\r\n\r\n" +
                     "                                The SHORT-NAME ofCanIfRxPduConfigcontainer itself represents the symolic name of Receive L-PDU.")]
        IContainers<ICanIfRxPduConfig> CanIfRxPduConfig
        {
            get;
        }

        [Description("This container contains the configuration (parameters) of each transmit CAN L-PDU.\r\n\r\n" +
                     "                                The SHORT-NAME ofCanIfTxPduConfigcontainer represents the symolic name of Transmit L-PDU.")]
        IContainers<ICanIfTxPduConfig> CanIfTxPduConfig
        {
            get;
        }

        /// <summary>
        /// One element per underlying CAN Driver, each grouping that driver's HRH and HTH
        /// containers.
        /// </summary>
        [Description("This container contains the references to the configuration setup of each underlying CAN Driver.")]
        IContainers<ICanIfInitHohConfig> CanIfInitHohConfig
        {
            get;
        }
    }

    /// <summary>
    /// This container contains the post build initialization data reference for the CAN Interface for each underlying CAN Driver.
    /// </summary>
    /// <remarks>Description in AUTOSAR: CanIfInitHohCfg</remarks>
    public interface ICanIfInitHohConfig : IModuleContainer
    {
        /// <summary>
        /// A text reference to the configuration set, kept per driver setup, parallel to
        /// CanIfConfigSet at the init level.
        /// </summary>
        [Description("Selects the CAN Interface specific configuration setup. This type of external data structure shall contain the post build initialization data for the CAN Interface for all underlying CAN Drivers.")]
        string CanIfRefConfigSet
        {
            get; set;
        }

        [Description("This container contains configuration parameters for each hardware receive object (HRH).")]
        IContainers<ICanIfHrhConfig> CanIfHrhConfig
        {
            get;
        }

        [Description("This container contains parameters related to each HTH.")]
        IContainers<ICanIfHthConfig> CanIfHthConfig
        {
            get;
        }
    }

    /// <summary>
    /// This container contains the configuration of each transmit CAN L-PDU.
    /// </summary>
    /// <remarks>Description in AUTOSAR: CanIfTxPduConfig</remarks>
    public interface ICanIfTxPduConfig : IModuleContainer
    {
        /// <summary>
        /// Symbolic handle kept apart from CanIfCanTxPduIdCanId: this one identifies the PDU within
        /// the ECU, while the other is the CAN identifier the driver transmits with.
        /// </summary>
        [Description("ECU wide unique, symbolic handle for transmit CAN L-PDU. The CanIfCanTxPduId is configurable at pre-compile and post-built time.\r\n\r\n" +
                     "                                        Range: 0..max. number of CantTxPduIds")]
        long CanIfCanTxPduId
        {
            get; set;
        }

        /// <summary>
        /// Stored in a long so both identifier widths fit: an 11-bit standard identifier lies in
        /// 0..2047 (0x7FF) and a 29-bit extended one in 0..536870911 (0x1FFFFFFF); which width
        /// applies is given by CanIfTxPduIdCanIdType.
        /// </summary>
        [Description("CAN Identifier of transmit CAN L-PDUs used by the CAN Driver for CAN L-PDU transmission. \r\n" +
                     "                                        Range: 11 Bit For Standard CAN Identifier ... 29 Bit For Extended CAN identifier")]
        long CanIfCanTxPduIdCanId
        {
            get; set;
        }

        /// <summary>
        /// The 0..8 byte range is documented only; a long accepts values outside it.
        /// </summary>
        [Description("Data length code (in bytes) of transmit CAN L-PDUs used by the CAN Driver for CAN L-PDU transmission.\r\n\r\n" +
                     "                                        The data area size of a CAN L-Pdu can have a range from 0 to 8 bytes.")]
        long CanIfCanTxPduIdDlc
        {
            get; set;
        }

        [Description("Defines the type of each transmit CAN L-PDU.")]
        EnumCanIfCanTxPduType CanIfCanTxPduType
        {
            get; set;
        }

        /// <summary>
        /// Transmit PDUs reference their HTH through a string parameter list, whereas
        /// ICanIfHthConfig refers to its controller through a single string in
        /// CanIfCanControllerIdRef.
        /// </summary>
        [Description("Handle, that defines the hardware object or the pool of hardware objects configured for transmission.\r\n" +
                     "                                        The parameter refers HTH Id, to which the L-PDU belongs to.")]
        IParameters<string> CanIfCanTxPduHthRef
        {
            get;
        }

        [Description("Enables and disables transmit confirmation for each transmit CAN L-PDU for reading its notification status. \r\n\r\n" +
                     "                                        True: Enabled\r\n" +
                     "                                        False: Disabled")]
        bool CanIfReadTxPduNotifyStatus
        {
            get; set;
        }

        [Description("CAN Identifier of transmit CAN L-PDUs used by the CAN Driver for CAN L-PDU transmission.")]
        EnumCanIfTxPduIdCanIdType CanIfTxPduIdCanIdType
        {
            get; set;
        }

        /// <summary>
        /// Nullable, so three states exist: null for not configured, which the description ties to
        /// the controller applying no filter, plus explicit true and false.
        /// </summary>
        [Description("If CanIfPublicPnFilterSupport is enabled, by this parameter PDUs could be configured which will pass the CanIfPnFilter.\r\n" +
                     "                                          If there is no CanIfTxPduPnFilterPdu configured per controller, the corresponding controller applies no CanIfPnFilter.")]
        bool? CanIfTxPduPnFilterPdu
        {
            get; set;
        }

        [Description("This parameter defines the type of the transmit confirmation call-out called to the corresponding upper layer the used TargetTxPduId belongs to.")]
        EnumCanIfTxUserType CanIfTxUserType
        {
            get; set;
        }        

        /// <summary>
        /// No separate flag marks a missing call-out; whether one is configured can only be read
        /// from the string value itself.
        /// </summary>
        [Description("Name of target confirmation services to target upper layers (PduR, CanNm, CanTp, Complex Device Driver).\r\n\r\n" +
                     "                                        If parameter is not configured then no call-out function is provided by the upper layer for this Tx L-PDU.")]
        string CanIfUserTxConfirmation
        {
            get; set;
        }
        
        [Description("Name of the target PDU in the upper layer.")]
        string CanIfTargetPduName
        {
            get; set;
        }

        /// <summary>
        /// PduIdRef and CanIfTargetPduName appear with the same names in ICanIfRxPduConfig, but
        /// there is no shared base interface, so code handling both directions must read each type
        /// separately.
        /// </summary>
        [Description("Reference to theglobalPdu structure to allow harmonization of handle IDs in the COM-Stack.")]
        string PduIdRef
        {
            get; set;
        }
    }

    /// <summary>
    /// This container contains the configuration of each receive CAN L-PDU.
    /// </summary>
    /// <remarks>Description in AUTOSAR: CanIfRxPduConfig</remarks>
    public interface ICanIfRxPduConfig : IModuleContainer
    {
        /// <summary>
        /// Nullable so a receive PDU can carry no single identifier, the case the description
        /// assigns to the CanIfRxPduCanIdRange containers instead; a reader must check for null
        /// before using the value.
        /// </summary>
        [Description("CAN Identifier of Receive CAN L-PDUs used by the CAN Interface. Exa: Software Filtering.\r\n" +
                     "                                        This parameter is used if exactly one Can Identifier is assigned to the Pdu. If a range is assigned then the CanIfRxPduCanIdRange parameter shall be used.\r\n\r\n" +
                     "                                        Range: 11 Bit For Standard CAN Identifier ... 29 Bit For Extended CAN identifier")]
        long? CanIfCanRxPduCanId
        {
            get; set;
        }

        /// <summary>
        /// Same 0..8 byte range as the transmit DLC, documented but not enforced by the type.
        /// </summary>
        [Description("Data Length code of received CAN L-PDUs used by the CAN Interface. Exa: DLC check.\r\n\r\n" +
                     "                                        The data area size of a CAN L-PDU can have a range from 0 to 8 bytes.")]
        long CanIfCanRxPduDlc
        {
            get; set;
        }

        [Description("ECU wide unique, symbolic handle for receive CAN L-PDU. The CanRxPduId is configurable at pre-compile and post-built time. It shall fulfill ANSI/AUTOSAR definitions for constant defines.\r\n\r\n" +
                     "                                        Range: 0..max. number of defined CanRxPduIds")]
        long CanIfCanRxPduId
        {
            get; set;
        }

        /// <summary>
        /// Receive-side counterpart of CanIfCanTxPduHthRef, also a getter-only string parameter
        /// list.
        /// </summary>
        [Description("The HRH to which Rx L-PDU belongs to, is referred through this parameter.")]
        IParameters<string> CanIfCanRxPduHrhRef
        {
            get;
        }

        [Description("Enables and disables the Rx buffering for reading of received L-PDU data.\r\n\r\n" +
                     "                                        True: Enabled\r\n" +
                     "                                        False: Disabled")]
        bool CanIfReadRxPduData
        {
            get; set;
        }

        [Description("Enables and disables receive indication for each receive CAN L-PDU for reading its' notification status.\r\n\r\n" +
                     "                                        True: Enabled\r\n" +
                     "                                        False: Disabled")]
        bool CanIfReadRxPduNotifyStatus
        {
            get; set;
        }

        /// <summary>
        /// Gives the identifier width that decides whether CanIfCanRxPduCanId falls in the 11-bit
        /// or the 29-bit range.
        /// </summary>
        [Description("CAN Identtifier of receive CAN L-PDUs used by the CAN Driver for CAN L-PDU reception.")]
        EnumCanIfRxPduIdCanIdType CanIfRxPduIdCanIdType
        {
            get; set;
        }

        [Description("This parameter defines the type of the receive indication call-outs called to the corresponding upper layer the used TargetRxPduId belongs to.")]
        EnumCanIfRxUserType CanIfRxUserType
        {
            get; set;
        }

        [Description("Name of target indication services to target upper layers (PduRouter, CanNm, CanTp and ComplexDeviceDrivers). If parameter is not present no call-out function is configured.")]
        string CanIfUserRxIndication
        {
            get; set;
        }

        [Description("Name of the target PDU in the upper layer.")]
        string CanIfTargetPduName
        {
            get; set;
        }

        [Description("Reference to theglobalPdu structure to allow harmonization of handle IDs in the COM-Stack.")]
        string PduIdRef
        {
            get; set;
        }

        /// <summary>
        /// Getter-only collection; the description marks it optional, for PDUs that use a range
        /// instead of the single identifier in CanIfCanRxPduCanId.
        /// </summary>
        [Description("Optional container that allows to map a range of CAN Ids to one PduId.")]
        IContainers<ICanIfRxPduCanIdRange> CanIfRxPduCanIdRange
        {
            get;
        }
    }

    /// <summary>
    /// This container contains parameters related to each HTH.
    /// </summary>
    /// <remarks>Description in AUTOSAR: CanIfHthCfg</remarks>
    public interface ICanIfHthConfig : IModuleContainer
    {
        [Description("Transmission method of the corresponding HTH.")]
        EnumCanIfHthType CanIfHthType
        {
            get; set;
        }

        /// <summary>
        /// A single string here, while transmit PDUs point at HTHs via an IParameters&lt;string&gt;
        /// list; matching these strings is the only link between these containers.
        /// </summary>
        [Description("Reference to controller Id to which the HTH belongs to. A controller can contain one or more HTHs.")]
        string CanIfCanControllerIdRef
        {
            get; set;
        }

        /// <summary>
        /// Resolved against the CAN Driver's configuration by name, as the property type is a plain
        /// string.
        /// </summary>
        [Description("The parameter refers to a particular HTH object in the CAN Driver Module configuration.\r\n\r\n" +
                     "                                                The HTH id is unique in a given CAN Driver. The HTH Ids are defined in the CAN Driver Module and hence it is derived from CAN Driver Configuration.")]
        string CanIfHthIdSymRef
        {
            get; set;
        }
    }

    /// <summary>
    /// This container contains parameter for optional mapping of a range of CAN Ids to one PduId and is unique for each CAN Id of the respective CAN Id range.
    /// </summary>
    /// <remarks>Description in AUTOSAR: CanIfRxPduCanIdRange</remarks>
    public interface ICanIfRxPduCanIdRange : IModuleContainer
    {
        /// <summary>
        /// No ordering between lower and upper bound is enforced; with lower 0x100 and upper 0x10F
        /// the span covers 16 identifiers if both ends are counted.
        /// </summary>
        [Description("Lower CAN Identifier of a receive CAN L-PDU for identifier range definition, in which all CAN Ids are mapped to one PduId.")]
        long CanIfRxPduCanIdRangeLowerCanId
        {
            get; set;
        }

        [Description("Upper CAN Identifier of a receive CAN L-PDU for identifier range definition, in which all CAN Ids are mapped to one PduId.")]
        long CanIfRxPduCanIdRangeUpperCanId
        {
            get; set;
        }
    }

    #endregion

}
