/*
 * Wraps one CanIf controller config, reading each property through from it on every access, and
 * checks that the controller can be emitted.
 */
using System;
using torneTec.Common.CCodeDom.CCodeMembers;
using torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Internal.Exception;
using torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Messages;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Internal.ModuleView
{
    internal class CanIfController : ICanIfController, IValidate
    {
        private readonly ICanIfControllerConfig controller;
        public CanIfController(ICanIfControllerConfig controller)
        {
            if (controller == null)
            {
                throw new ArgumentNullException("controller");
            }

            this.controller = controller;
        }

        /// <summary>
        /// A missing CanIfCtrlId maps to -1, which Validate rejects as an invalid controller id.
        /// </summary>
        public long HandleId { get { return controller.CanIfCtrlId ?? -1; } }

        public string Identifier { get { return controller.GetName(); } }

        public string ChannelName { get { return controller.CanIfCtrlConnectedChannelName; } }

        public long ChannelSpeed { get { return controller.CanIfCtrlTransferBaudRate; } }

        /// <summary>
        /// Gets or sets the fi variable declaration.
        /// </summary>
        public CCodeVariableDeclarationStatement FiVariableDeclaration { get; set; }
        /// <summary>
        /// Checks run in the order channel name, name, handle id, bus speed, and the first failure
        /// throws a ValidationException, which submits its message when it is constructed. A blank
        /// name is reported by the handle id cast to int, and a baud rate of zero or less is
        /// rejected.
        /// </summary>
        public void Validate()
        {
            if (string.IsNullOrWhiteSpace(ChannelName))
            {
                throw new ValidationException(new InvalidChannelName(Identifier));
            }

            if (string.IsNullOrWhiteSpace(Identifier))
            {
                throw new ValidationException(new InvalidControllerName((int)HandleId));
            }

            if (HandleId < 0)
            {
                throw new ValidationException(new InvalidControllerId(Identifier));
            }

            if (ChannelSpeed <= 0)
            {
                throw new ValidationException(new InvalidBusSpeed(Identifier));
            }
        }
    }
}
