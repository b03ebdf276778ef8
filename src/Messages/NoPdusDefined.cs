/*
 * Reports, as a warning with code 6, that no PDUs are defined; it takes no parameters.
 */
using torneTec.Veos.Common.Libraries.BuilderCore.Messages;
using torneTec.Veos.Common.Libraries.VeosTypes;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Messages
{
    /// <summary>
    /// no pdu defined
    /// </summary>
    public class NoPdusDefined : RawBuilderMessage
    {
        /// <summary>
        /// NoPdusDefined Constructor.
        /// </summary>
        public NoPdusDefined()
            : base(Severity.Warning)
        {
            ModuleName = "CanIfCodeGenerator";
            MainModuleNumber = 99;
            SubModuleNumber = 1310;
            MessageCode = 6;
            // Dialog format is Error even though the base severity is Warning, because each is set
            // separately.
            DialogFormat = DialogFormat.Error;
        }
    }
}
