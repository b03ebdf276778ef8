/*
 * Reports, as an error-severity builder message, that a PDU has an invalid length, naming that PDU
 * as its only parameter.
 */
using torneTec.Veos.Common.Libraries.BuilderCore.Messages;
using torneTec.Veos.Common.Libraries.VeosTypes;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Messages
{
    /// <summary>
    /// Invalid pdu length
    /// </summary>
    public class InvalidLength : RawBuilderMessage
    {
        /// <summary>
        /// InvalidLength Constructor.
        /// </summary>
        public InvalidLength(string pduName)
            : base(Severity.Error)
        {
            ModuleName = "CanIfCodeGenerator";
            MainModuleNumber = 99;
            SubModuleNumber = 1310;
            // Code 8 keeps this message distinct from the other messages of submodule 1310.
            MessageCode = 8;
            DialogFormat = DialogFormat.Error;

            AddParameter(pduName);
        }
    }
}
