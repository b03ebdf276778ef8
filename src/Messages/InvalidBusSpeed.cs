/*
 * Reports, as an error-severity builder message, that the bus speed configured for a named
 * controller is invalid.
 */
using torneTec.Veos.Common.Libraries.BuilderCore.Messages;
using torneTec.Veos.Common.Libraries.VeosTypes;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Messages
{
    /// <summary>
    /// Invalid Bus speed message class.
    /// </summary>
    public class InvalidBusSpeed : RawBuilderMessage
    {
        /// <summary>
        /// InvalidBusSpeed Constructor.
        /// </summary>
        public InvalidBusSpeed(string controllerName)
            : base(Severity.Error)
        {
            ModuleName = "CanIfCodeGenerator";
            MainModuleNumber = 99;
            SubModuleNumber = 1310;
            // Code 4 separates this message from its siblings, which all share module 99 and
            // submodule 1310.
            MessageCode = 4;
            DialogFormat = DialogFormat.Error;

            AddParameter(controllerName);
        }
    }
}
