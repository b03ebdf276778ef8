/*
 * Reports, as an error-severity builder message, that several HOH references point to the same
 * controller.
 */
using torneTec.Veos.Common.Libraries.BuilderCore.Messages;
using torneTec.Veos.Common.Libraries.VeosTypes;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Messages
{
    /// <summary>
    /// Multiple HOH references to same controller
    /// </summary>
    public class MultipleHohReferencesToSameController : RawBuilderMessage
    {
        /// <summary>
        /// MultipleHohReferencesToSameController Constructor.
        /// </summary>
        public MultipleHohReferencesToSameController(string pduName)
            : base(Severity.Error)
        {
            ModuleName = "CanIfCodeGenerator";
            MainModuleNumber = 99;
            SubModuleNumber = 1310;
            MessageCode = 10;
            DialogFormat = DialogFormat.Error;

            // The parameter is a PDU name rather than a controller name, so the message identifies
            // the PDU, not the controller.
            AddParameter(pduName);
        }
    }
}
