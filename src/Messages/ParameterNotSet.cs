/*
 * Reports, as an error-severity builder message with code 7, that a parameter is not set, naming
 * that parameter.
 */
using torneTec.Veos.Common.Libraries.BuilderCore.Messages;
using torneTec.Veos.Common.Libraries.VeosTypes;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Messages
{
    /// <summary>
    /// parameter not set
    /// </summary>
    public class ParameterNotSet : RawBuilderMessage
    {
        /// <summary>
        /// ParameterNotSet Constructor.
        /// </summary>
        public ParameterNotSet(string parameterName)
            : base(Severity.Error)
        {
            ModuleName = "CanIfCodeGenerator";
            MainModuleNumber = 99;
            SubModuleNumber = 1310;
            MessageCode = 7;
            DialogFormat = DialogFormat.Error;

            // The unset parameter's name is attached as the message's single parameter, like the
            // controller or PDU names in its siblings.
            AddParameter(parameterName);
        }
    }
}
