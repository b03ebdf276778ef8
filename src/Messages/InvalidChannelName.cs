/*
 * Reports, as an error-severity builder message, an invalid channel name, carrying the controller
 * name as its only parameter.
 */
using torneTec.Veos.Common.Libraries.BuilderCore.Messages;
using torneTec.Veos.Common.Libraries.VeosTypes;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Messages
{
    /// <summary>
    /// invalid channel name
    /// </summary>
    public class InvalidChannelName : RawBuilderMessage
    {
        /// <summary>
        /// InvalidChannelName Constructor.
        /// </summary>
        public InvalidChannelName(string controllerName)
            : base(Severity.Error)
        {
            ModuleName = "CanIfCodeGenerator";
            MainModuleNumber = 99;
            SubModuleNumber = 1310;
            // Code 1 is the lowest code among these CanIfCodeGenerator messages, which all share
            // one module and submodule identity.
            MessageCode = 1;
            DialogFormat = DialogFormat.Error;

            AddParameter(controllerName);
        }
    }
}
