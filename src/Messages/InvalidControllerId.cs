/*
 * Reports, as an error-severity builder message, an invalid controller id for the controller whose
 * name is passed in.
 */
using torneTec.Veos.Common.Libraries.BuilderCore.Messages;
using torneTec.Veos.Common.Libraries.VeosTypes;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Messages
{
    /// <summary>
    /// invalid controller id
    /// </summary>
    public class InvalidControllerId : RawBuilderMessage
    {
        /// <summary>
        /// InvalidControllerId Constructor.
        /// </summary>
        public InvalidControllerId(string controllerName)
            : base(Severity.Error)
        {
            ModuleName = "CanIfCodeGenerator";
            MainModuleNumber = 99;
            SubModuleNumber = 1310;
            // Code 3 distinguishes this message from the others under module 99, submodule 1310.
            MessageCode = 3;
            DialogFormat = DialogFormat.Error;

            AddParameter(controllerName);
        }
    }
}
