/*
 * Reports, as an error-severity builder message, an invalid controller name; unlike its siblings
 * it identifies the controller by integer id.
 */
using torneTec.Veos.Common.Libraries.BuilderCore.Messages;
using torneTec.Veos.Common.Libraries.VeosTypes;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Messages
{
    /// <summary>
    /// invalid controller name
    /// </summary>
    public class InvalidControllerName : RawBuilderMessage
    {
        /// <summary>
        /// InvalidControllerName Constructor.
        /// </summary>
        public InvalidControllerName(int controllerId)
            : base(Severity.Error)
        {
            ModuleName = "CanIfCodeGenerator";
            MainModuleNumber = 99;
            SubModuleNumber = 1310;
            MessageCode = 2;
            DialogFormat = DialogFormat.Error;

            // The integer id is attached as the only parameter, where the sibling messages attach
            // a name.
            AddParameter(controllerId);
        }
    }
}
