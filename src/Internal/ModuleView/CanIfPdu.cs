using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.Common.CCodeDom.CCodeMembers;
using torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Internal.Exception;
using torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Messages;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Internal.ModuleView
{
    /// <summary>
    /// Class representing the model of a CanIf Pdu.
    /// In practice a CanIf_RxPdu or CanIf_TxPdu
    /// </summary>
    internal class CanIfPdu : ICanIfPdu, IValidate
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanIfPdu"/> class.
        /// </summary>
        /// <param name="rxPdu">The rx PDU from the AUTOSAR CanIf model.</param>
        public CanIfPdu(ICanIfRxPduConfig rxPdu) : this()
        {
            if (rxPdu == null)
            {
                throw new ArgumentNullException("rxPdu");
            }

            HandleId          = rxPdu.CanIfCanRxPduId;
            // A missing Rx CAN id becomes -1; the frame define then carries -1, because Validate
            // does not check CanId.
            CanId             = rxPdu.CanIfCanRxPduCanId ?? -1;
            Direction         = PduDirection.Receive;
            Dlc               = rxPdu.CanIfCanRxPduDlc;
            TargetPduName     = rxPdu.CanIfTargetPduName;
            FunctionCall      = rxPdu.CanIfUserRxIndication;
            Identifier        = rxPdu.GetName();
            // The global identifier is the last segment of PduIdRef; it names the frame define and
            // the FI variables, and is used to look up the length.
            GlobalIdentifier  = rxPdu.PduIdRef.Substring(rxPdu.PduIdRef.LastIndexOf('/') + 1);
            IsExtended        = rxPdu.CanIfRxPduIdCanIdType == EnumCanIfRxPduIdCanIdType.EXTENDED_CAN;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CanIfPdu"/> class.
        /// </summary>
        /// <param name="txPdu">The tx PDU from the AUTOSAR CanIf model.</param>
        public CanIfPdu(ICanIfTxPduConfig txPdu) : this()
        {
            if (txPdu == null)
            {
                throw new ArgumentNullException("txPdu");
            }

            // Tx reads its CAN id without a fallback, unlike the Rx constructor.
            HandleId          = txPdu.CanIfCanTxPduId;
            CanId             = txPdu.CanIfCanTxPduIdCanId;
            Direction         = PduDirection.Transmit;
            Dlc               = txPdu.CanIfCanTxPduIdDlc;
            TargetPduName     = txPdu.CanIfTargetPduName;
            FunctionCall      = txPdu.CanIfUserTxConfirmation;
            Identifier        = txPdu.GetName();
            GlobalIdentifier  = txPdu.PduIdRef.Substring(txPdu.PduIdRef.LastIndexOf('/') + 1);
            IsExtended        = txPdu.CanIfTxPduIdCanIdType == EnumCanIfTxPduIdCanIdType.EXTENDED_CAN;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="CanIfPdu"/> class from being created.
        /// </summary>
        private CanIfPdu()
        {
            // Both public constructors chain here, so Controllers is never null.
            Controllers = new List<ICanIfController>();
        }

        /// <summary>
        /// Gets the controllers.
        /// </summary>
        public List<ICanIfController> Controllers { get; private set; }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        public string Identifier { get; private set; }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        public string GlobalIdentifier { get; private set; }

        /// <summary>
        /// Gets the handle id.
        /// </summary>
        public long HandleId { get; private set; }

        /// <summary>
        /// Gets the CAN id.
        /// </summary>
        public long CanId { get; private set; }

        /// <summary>
        /// Gets the direction.
        /// </summary>
        public PduDirection Direction { get; private set; }

        /// <summary>
        /// Gets the maximum length of the pdu.
        /// </summary>
        public long Length { get; set; }

        /// <summary>
        /// Gets the dlc.
        /// </summary>
        public long Dlc { get; private set; }

        /// <summary>
        /// Gets the name of the target pdu.
        /// </summary>
        public string TargetPduName { get; private set; }

        /// <summary>
        /// Gets the function call.
        /// </summary>
        public string FunctionCall { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the pdu is a extended CAN id.
        /// </summary>
        public bool IsExtended { get; private set; }

        /// <summary>
        /// Gets or sets the fi delay variable declaration.
        /// </summary>
        public CCodeVariableDeclarationStatement FiDelayVariableDeclaration { get; set; }

        /// <summary>
        /// Gets or sets the fi jitter variable declaration.
        /// </summary>
        public CCodeVariableDeclarationStatement FiJitterVariableDeclaration { get; set; }

        /// <summary>
        /// Gets or sets the fi variable declaration.
        /// </summary>
        public CCodeVariableDeclarationStatement FiVariableDeclaration { get; set; }

        public void Validate()
        {
            // Length comes from the ECU configuration and is 0 when no matching container was
            // found, so a missing entry also fails here.
            if (Length <= 0 || Dlc <= 0)
            {
                throw new ValidationException(new InvalidLength(Identifier));
            }

            // Two HRH/HTH references that lead to the same controller id are an error for one PDU.
            var controllerIds = Controllers.Select(ctrl => ctrl.HandleId).ToList();
            if (controllerIds.Distinct().Count() < controllerIds.Count())
            {
                throw new ValidationException(new MultipleHohReferencesToSameController(Identifier));
            }

            // Controllers shared by several PDUs are validated once per PDU that references them.
            foreach (var controller in Controllers.OfType<IValidate>())
            {
                controller.Validate();
            }
        }
    }
}
