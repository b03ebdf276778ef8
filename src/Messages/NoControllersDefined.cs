/*
 * Reports, as a warning with code 5, that no CAN controllers are defined; it takes no parameters.
 */
using torneTec.Veos.Common.Libraries.BuilderCore.Messages;
using torneTec.Veos.Common.Libraries.VeosTypes;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Messages
{
    /// <summary>
    /// no can controller defined
    /// </summary>
    public class NoControllersDefined : RawBuilderMessage
    {
        /// <summary>
        /// NoControllersDefined Constructor.
        /// </summary>
        public NoControllersDefined()
            : base(Severity.Warning)
        {
            ModuleName = "CanIfCodeGenerator";
            MainModuleNumber = 99;
            SubModuleNumber = 1310;
            MessageCode = 5;
            // Severity is Warning, yet the dialog format is still Error; the two are set
            // independently, as in the sibling messages.
            DialogFormat = DialogFormat.Error;
        }
    }
}
