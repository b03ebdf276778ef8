/*
 * Turns the CanIf and EcuC models into flat lists of controllers and PDUs, links each PDU to the
 * controllers reached through its hardware object references, and then checks the result. Generate
 * must run before Validate or before anything reads Pdus and Controllers, because the constructor
 * leaves both lists empty. Controllers are built first because PDU linking looks them up by name.
 * Receive PDUs are added before transmit PDUs, so Pdus keeps that order. Validate only submits
 * messages for empty lists, but it throws on the first invalid PDU or on duplicate controller
 * handle ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Internal.Exception;
using torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Messages;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Internal.ModuleView
{
    /// <summary>
    /// Class representing a CanIf configuration.
    /// </summary>
    internal class CanIfConfiguration : ICanIfConfiguration, IValidate
    {
        private readonly ICanIf canIf;
        private readonly IEcuC ecuC;

        /// <summary>
        /// Initializes a new instance of the <see cref="CanIfConfiguration"/> class.
        /// </summary>
        /// <param name="canIf">The CanIf Object with the configuration.</param>
        public CanIfConfiguration(ICanIf canIf, IEcuC ecuC)
        {
            this.canIf = canIf;
            this.ecuC = ecuC;
            Pdus = new List<ICanIfPdu>();
            Controllers = new List<ICanIfController>();
        }

        /// <summary>
        /// Gets the list of Pdus which can be sent or received.
        /// </summary>
        public IList<ICanIfPdu> Pdus { get; private set; }

        /// <summary>
        /// Gets the list of Controllers.
        /// </summary>
        public List<ICanIfController> Controllers { get; private set; }
        
        /// <summary>
        /// Indicates whether or not data length should be checked.
        /// </summary>
        public bool DataLengthCheck
        {
            get { return canIf.CanIfPrivateConfiguration.CanIfDlcCheck; }
        }

        /// <summary>
        /// Indicates whether or not failure injection is enabled in module view.
        /// </summary>
        public bool FailureInjectionEnabled
        {
            get { return true; }
        }
        
        /// <summary>
        /// Transfers the configuration form the xml to a readable format.
        /// </summary>
        public void Generate()
        {
            // Both models are required. The lists are never cleared, so calling Generate twice
            // appends the same controllers and PDUs again.
            if (canIf == null || ecuC == null)
            {
                throw new ArgumentNullException();
            }

            foreach (ICanIfControllerConfig ctrl in canIf.CanIfControllerConfig)
            {
                Controllers.Add(new CanIfController(ctrl));
            }

            // Rx
            var allHrh = canIf.CanIfInitConfiguration.CanIfInitHohConfig.SelectMany(hoh => hoh.CanIfHrhConfig).ToList();

            // The receive HRH configs of every HOH container are flattened once above, so each Rx
            // PDU matches its references against all HRHs whichever HOH holds them.
            foreach (ICanIfRxPduConfig rxPdu in canIf.CanIfInitConfiguration.CanIfRxPduConfig)
            {
                CanIfPdu pdu = new CanIfPdu(rxPdu);

                Pdus.Add(pdu);

                // The length comes from the container in the first PDU collection that is named by
                // the PDU's global identifier. When no such container is found, Length stays 0,
                // which CanIfPdu.Validate rejects as an invalid length.
                var pduLength = ecuC.PduCollection[0].Pdu.GetContainerByName(pdu.GlobalIdentifier);
                if (pduLength != null)
                {
                    pdu.Length = pduLength.PduLength;
                }

                foreach (string hrhReference in rxPdu.CanIfCanRxPduHrhRef)
                {
                    // Keeps only the last path segment of the reference, e.g. "/Cfg/CanIf/Hrh_A"
                    // becomes "Hrh_A". With no '/', LastIndexOf gives -1, so nothing is removed.
                    var hrh = hrhReference.Remove(0, hrhReference.LastIndexOf('/') + 1);

                    foreach (var hrhConfig in allHrh.Where(h => h.GetName() == hrh))
                    {
                        var controllerName = hrhConfig.CanIfCanControllerHrhIdRef.Remove(0, hrhConfig.CanIfCanControllerHrhIdRef.LastIndexOf('/') + 1);

                        // First throws InvalidOperationException when no controller has that name,
                        // which aborts Generate. If several matching HRH configs point at one
                        // controller, that controller is added more than once, and
                        // CanIfPdu.Validate reports this as multiple HOH references.
                        var controller = Controllers.First(ctrl => ctrl.Identifier.Equals(controllerName));

                        pdu.Controllers.Add(controller);
                    }
                }
            }

            // Tx
            var allHth = canIf.CanIfInitConfiguration.CanIfInitHohConfig.SelectMany(hoh => hoh.CanIfHthConfig).ToList();

            foreach (ICanIfTxPduConfig txPdu in canIf.CanIfInitConfiguration.CanIfTxPduConfig)
            {
                CanIfPdu pdu = new CanIfPdu(txPdu);

                Pdus.Add(pdu);

                var pduLength = ecuC.PduCollection[0].Pdu.GetContainerByName(pdu.GlobalIdentifier);
                if (pduLength != null)
                {
                    pdu.Length = pduLength.PduLength;
                }

                foreach (string hthReference in txPdu.CanIfCanTxPduHthRef)
                {
                    var hth = hthReference.Remove(0, hthReference.LastIndexOf('/') + 1);

                    foreach (var hthConfig in allHth.Where(h => h.GetName() == hth))
                    {
                        var controllerId =
                            hthConfig.CanIfCanControllerIdRef.Remove(0,
                                hthConfig.CanIfCanControllerIdRef.LastIndexOf('/') + 1);

                        var controller = Controllers.First(ctrl => ctrl.Identifier.Equals(controllerId));

                        pdu.Controllers.Add(controller);
                    }
                }
            }
        }

        /// <summary>
        /// Validates the configuration.
        /// </summary>
        public void Validate()
        {
            // An empty controller or PDU list submits a message without throwing, so validation
            // continues.
            if (Controllers.Count == 0)
            {
                new NoControllersDefined().Submit();
            }

            if (Pdus.Count == 0)
            {
                new NoPdusDefined().Submit();
            }

            // Each PDU checks its length and its controller list, then validates those
            // controllers, so a controller that no PDU references is not validated here.
            foreach (var pdu in Pdus.OfType<IValidate>())
            {
                pdu.Validate();
            }

            var handleIds = Controllers.Select(ctrl => ctrl.HandleId).ToList();
            // Example: handle ids [0, 1, 1] give 2 distinct values against 3 entries, so the
            // duplicate throws.
            if (handleIds.Distinct().Count() < handleIds.Count())
            {
                throw new ValidationException(new MultipleControllerIds());
            }
        }
    }
}
