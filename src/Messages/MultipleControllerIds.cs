/*
 * Reports, as an error-severity builder message with code 9, that multiple controller ids were
 * found.
 */
using torneTec.Veos.Common.Libraries.BuilderCore.Messages;
using torneTec.Veos.Common.Libraries.VeosTypes;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Messages
{
    /// <summary>
    /// Multiple controller ids
    /// </summary>
    public class MultipleControllerIds : RawBuilderMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public MultipleControllerIds()
            : base(Severity.Error)
        {
            ModuleName = "CanIfCodeGenerator";
            MainModuleNumber = 99;
            SubModuleNumber = 1310;
            MessageCode = 9;
            // No parameter is attached, so the message carries only its fixed identity and
            // severity.
            DialogFormat = DialogFormat.Error;
        }
    }
}
