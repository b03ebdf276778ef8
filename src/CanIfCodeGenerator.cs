/*
 * Builds the CAN Interface module for a simulation from its ECU configuration.
 * CreateModuleViewInternal reads the CanIf and EcuC module configurations into a
 * CanIfConfiguration held in moduleView. ValidateInternal, GetAccessibleVariablesInternal and
 * UpdateVpuTopologyInternal then read that shared view, and StartCodeGenerationInternal saves one
 * implementation file built from ModuleView. The view must be created first: if creating it fails,
 * moduleView stays null, so validation and topology update both return false. With failure
 * injection enabled, switches for each PDU and each controller are published to instrumentation
 * tools, and the topology update mirrors the PDUs and controllers as buses, connectors and
 * messages.
 */
namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    using System;
    using System.Linq;

    using Veos.Common.Libraries.BuilderCore.VariableDescription;
    using Veos.Common.Libraries.BuilderTypes.CodeGeneration;
    using Veos.Common.Libraries.BuilderTypes.IO;
    using Veos.Common.Libraries.BuilderTypes.Topology;
    using Veos.Common.Libraries.BuilderTypes.VariableDescription;
    using Veos.Common.Libraries.CodeGenerationBase;
    using Veos.Common.Libraries.CodeGenerationBase.MetaData;
    using Veos.Common.Libraries.CodeGenerationBase.VariableDescription;
    using Veos.Common.Plugins.CanIfCodeGenerator.Internal.CompileUnits;
    using Veos.Common.Plugins.CanIfCodeGenerator.Internal.ModuleView;

    /// <summary>
    /// Registers the class as the generator for ICanIf modules under the name CanIf and declares
    /// IEcuC as a required referenced module type. CreateModuleViewInternal reads that EcuC
    /// configuration through the first required definition reference.
    /// </summary>
    [CodeGenerationProvider(typeof(ICanIf), "CanIf", RequiredReferencedModuleConfigurationTypes = new[] { typeof(IEcuC) })]
    public class CanIfCodeGenerator : FrameCodeGeneratorBase<ICanIfConfiguration>
    {
        // Set by CreateModuleViewInternal. It is null until that method succeeds and is reset to
        // null when building throws; ValidateInternal and UpdateVpuTopologyInternal check it
        // before use.
        private CanIfConfiguration moduleView;

        /// <summary>
        /// Validates the configuration.
        /// </summary>
        /// <returns>True if the configuration is valid, otherwise False.</returns>
        protected override bool ValidateInternal()
        {
            try
            {
                // A missing view is turned into an exception so it lands in the same catch as a
                // failing Validate. Either case is reported only as false, with no further detail.
                if (this.moduleView == null)
                {
                    throw new ArgumentNullException();
                }

                this.moduleView.Validate();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Starts the code generation.
        /// </summary>
        /// <param name="codeFiles">The generated code is stored in these files.</param>
        /// <returns>True if the code generation is successful, otherwise False.</returns>
        protected override bool StartCodeGenerationInternal(ICodeFileCollection codeFiles)
        {
            // Builds one implementation compile unit from the module view and saves it through the
            // base class. The method reports true whenever construction and saving return without
            // throwing.
            var codeFile = new CanIfImplemenation(this, this.ModuleView);
            this.Save(codeFile);
            return true;
        }

        /// <summary>
        /// Provides the code generator with the ability to dynamically offer readable and writeable variables from the generated code to the graphical instrumentation languages and the tools related to VEOS.
        /// </summary>
        /// <param name="variables">Container filled via function call with the available instrumentation-relevant variables as instances of IVariableDescriptor. Is ignored if code generator has not generated program code.</param>
        protected override void GetAccessibleVariablesInternal(IVariableDescriptorGroup variables)
        {
            // Without failure injection no variables are published, and the caller's group is left
            // untouched.
            if (!this.ModuleView.FailureInjectionEnabled)
            {
                return;
            }

            variables.ReadableName = "CanInterface";

            // One enumeration scaling is shared by every on/off switch: raw 1 shows as ENABLE, 0
            // as DISABLE, and any other raw value as UNKNOWN.
            var cInterfaceState_enumScaling = new SymbolBaseScaling("CanInterface_Connection")
                                                  {
                                                      DefaultValueName = "UNKNOWN"
                                                  };
            cInterfaceState_enumScaling.AddNewSymbol("ENABLE", 1);
            cInterfaceState_enumScaling.AddNewSymbol("DISABLE", 0);

            // Builds the tree Veos_Can_FIU/Messages/<PDU identifier> and
            // Veos_Can_FIU/Controllers/<controller identifier>. Each group is filled before it is
            // attached to its parent, and the root is attached to the caller's group last.
            var rootGroup = new VariableDescriptorGroup(variables, "Veos_Can_FIU");
            var messageGroup = new VariableDescriptorGroup(rootGroup, "Messages");
            // Only entries of concrete type CanIfPdu are published; any other ICanIfPdu in the
            // list is skipped.
            foreach (var canIfPdu in this.moduleView.Pdus.OfType<CanIfPdu>())
            {
                var pduGroup = new VariableDescriptorGroup(messageGroup, canIfPdu.Identifier);

                var variableDescriptor = new CodeItemBasedVariableDescriptor(canIfPdu.FiVariableDeclaration)
                                             {
                                                 ReadableName = $"Transceive_Can_{canIfPdu.Identifier}",
                                                 WriteAccess = VariableWriteAccess.ReadWrite,
                                                 Scaling = cInterfaceState_enumScaling
                                             };
                pduGroup.AddVariableDescriptor(variableDescriptor);

                // Delay and Jitter are not supported for PDUs with more than one controller.
                if (canIfPdu.Controllers.Count == 1)
                {
                    // Divisor for the delay and jitter scaling. It stays 1 when the controller is
                    // null or its ChannelSpeed is 0, which keeps the division below finite.
                    // Otherwise the absolute speed is used, so -500000 and 500000 both give
                    // 500000.
                    long speed = 1;
                    var firstController = canIfPdu.Controllers[0];
                    if (firstController != null && firstController.ChannelSpeed != 0)
                    {
                        speed = Math.Abs(firstController.ChannelSpeed);
                    }

                    // The factor is the reciprocal of the speed, so the displayed value is raw /
                    // speed. With speed 500000, a raw 1000000 shows as 2; with the fallback speed
                    // 1, raw values show unchanged. Delay and jitter share this one scaling
                    // object.
                    var speedScaling = new LinearScaling($"ConnectionSpeed_{canIfPdu.Identifier}") { Factor = 1/ (double)speed };
                    
                    variableDescriptor = new CodeItemBasedVariableDescriptor(canIfPdu.FiDelayVariableDeclaration)
                                             {
                                                 ReadableName = $"{canIfPdu.Identifier}_Can_Delay",
                                                 WriteAccess = VariableWriteAccess.ReadWrite,
                                                 Scaling = speedScaling
                                             };
                    pduGroup.AddVariableDescriptor(variableDescriptor);
                    variableDescriptor = new CodeItemBasedVariableDescriptor(canIfPdu.FiJitterVariableDeclaration)
                                             {
                                                 ReadableName = $"{canIfPdu.Identifier}_Can_Jitter",
                                                 WriteAccess = VariableWriteAccess.ReadWrite,
                                                 Scaling = speedScaling
                                             };
                    pduGroup.AddVariableDescriptor(variableDescriptor);
                }

                messageGroup.AddVariableDescriptorGroup(pduGroup);
            }

            rootGroup.AddVariableDescriptorGroup(messageGroup);

            var controllerGroup = new VariableDescriptorGroup(rootGroup, "Controllers");
            // One group per CanIfController, each holding a read/write Connect_Can_<identifier>
            // switch that uses the shared ENABLE/DISABLE scaling. Other ICanIfController types are
            // skipped.
            foreach (var canIfController in this.moduleView.Controllers.OfType<CanIfController>())
            {
                var internalControllerGroup = new VariableDescriptorGroup(controllerGroup, canIfController.Identifier);
                var variableDescriptor = new CodeItemBasedVariableDescriptor(canIfController.FiVariableDeclaration)
                                             {
                                                 ReadableName = $"Connect_Can_{canIfController.Identifier}",
                                                 WriteAccess = VariableWriteAccess.ReadWrite,
                                                 Scaling = cInterfaceState_enumScaling
                                             };

                internalControllerGroup.AddVariableDescriptor(variableDescriptor);
                controllerGroup.AddVariableDescriptorGroup(internalControllerGroup);
            }

            rootGroup.AddVariableDescriptorGroup(controllerGroup);

            variables.AddVariableDescriptorGroup(rootGroup);
        }

        /// <summary>
        /// This method is called to create the ModuleView, which provide all the code generation information.
        /// </summary>
        /// <returns>The created ModuleView.</returns>
        protected override ICanIfConfiguration CreateModuleViewInternal()
        {
            try
            {
                // Any exception from either lookup, from the CanIfConfiguration constructor or
                // from Generate is caught below.
                var canIf = this.Configuration.GetModuleConfigurationByDefinitionReference<ICanIf>(this.Properties.ModuleConfigurationDefinitionReference, true);

                // get EcuC configuration
                var ecuC = this.Configuration.GetModuleConfigurationByDefinitionReference<IEcuC>(this.Properties.RequiredModuleConfigurationDefinitionReferences[0], true);

                // The view is stored in the field before Generate runs, so a throwing Generate
                // leaves it set until the catch clears it.
                this.moduleView = new CanIfConfiguration(canIf, ecuC);
                this.moduleView.Generate();
            }
            catch (Exception ex)
            {
                // On any failure the field is cleared and null is returned, which later makes
                // ValidateInternal and UpdateVpuTopologyInternal return false.
                this.moduleView = null;
            }

            return this.moduleView;
        }

        /// <summary>
        /// Adds the CanIf-busconnector to a module ecu (vpu).
        /// Removes the obsolete bus connectors and its controllers.
        /// </summary>
        /// <param name="vpuTopology">The VPU-topology containing the bus connectors.</param>
        /// <returns>Returns <c>true</c> if update was successful. Otherwise <c>false</c>.</returns>
        protected override bool UpdateVpuTopologyInternal(IVpuTopology vpuTopology)
        {
            // Without a topology or a module view nothing is changed and false is returned.
            if (vpuTopology == null || this.moduleView == null)
            {
                return false;
            }

            ISimulationSystemTopology simSystem = vpuTopology.Owner;

            // Passes the base helper the current controller identifiers and a predicate selecting
            // only CAN-protocol items. It runs before the loop, so connectors added or updated
            // below are not affected by it.
            this.RemoveTopologyItemsWithoutNameReference(vpuTopology.Connectors, this.ModuleView.Controllers.Select(item => item.Identifier), topology => topology.Protocol == BusTopologyProtocol.Can);

            // Every pair of PDU and controller is processed. Items are looked up by name first and
            // created with a fresh Guid only when missing, so repeated updates reuse existing
            // buses, connectors and messages. A bus is shared by all controllers with the same
            // ChannelName, and its BusSpeed ends up as the speed of the last controller handled on
            // it.
            foreach (var pdu in this.moduleView.Pdus)
            {
                foreach (var controller in pdu.Controllers)
                {
                    // Add new CanIf controller connector. If controller already exists, it gets updated.
                    var bus = simSystem.Buses[controller.ChannelName] ?? simSystem.Buses.AddNewItem(controller.ChannelName, Guid.NewGuid(), BusTopologyProtocol.Can);
                    bus.BusSpeed = (uint)controller.ChannelSpeed;
                    // The connector is named by the controller identifier, the same names handed
                    // to the removal step above. It is linked to the bus and gets the controller's
                    // HandleId as its ControllerId.
                    var canIfConnector = vpuTopology.Connectors[controller.Identifier] ?? vpuTopology.Connectors.AddNewItem(controller.Identifier, Guid.NewGuid(), BusTopologyProtocol.Can);
                    canIfConnector.ConnectedBus = bus;
                    canIfConnector.ControllerId = (uint)controller.HandleId;
                    // Bus messages are keyed by the PDU's GlobalIdentifier, so a PDU routed to two
                    // controllers on the same channel shares one message. Its CAN id and length
                    // are overwritten on every pass.
                    var canIfMessage = bus.Messages[pdu.GlobalIdentifier] ?? bus.Messages.AddNewItem(pdu.GlobalIdentifier, Guid.NewGuid());
                    canIfMessage.MessageIdentifier = (uint)pdu.CanId;
                    canIfMessage.MessageLength = (uint)pdu.Length;

                    // Add reference between transmited message of the connector and the created CanIf message. 
                    // CanIf message is reference by the simulation system message id.
                    if (pdu.Direction == PduDirection.Receive)
                    {
                        canIfConnector.ReceivedMessages.Add(canIfMessage);
                    }
                    else
                    {
                        // Any direction other than Receive takes this branch. The PDU gets a named
                        // entry in the connector's transmitted list, which carries the PDU
                        // HandleId and links back to the bus message through that message's Id.
                        var transmittedMessage = canIfConnector.TransmittedMessages[pdu.GlobalIdentifier] ?? canIfConnector.TransmittedMessages.AddNewItem(pdu.GlobalIdentifier, Guid.NewGuid());
                        transmittedMessage.ProtocolDataUnitIdentifier = (uint)pdu.HandleId;
                        transmittedMessage.ReferencedBusMessageIdentifier = canIfMessage.Id;
                    }
                }
            }

            return true;
        }
    }
}
