using torneTec.Veos.Common.Libraries.BuilderTypes.Messages;
using torneTec.Veos.Common.Libraries.CodeGenerationBase.Exception;
using torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Messages;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Internal.Exception
{
    /// <summary>
    /// Exception which is throw if the CanIf configuration cannot be validated.
    /// </summary>
    public class ValidationException : CodeGeneratorBaseException
    {
        /// <summary>
        /// Gets the id of the message submitted to VEOS.
        /// </summary>
        public int MessageId { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public ValidationException(IBuilderMessage message) : base(CodeComments.ValidationError)
        {
            // The code is read before Submit so the exception carries the message id even if
            // submitting changes the message.
            MessageId = message.MessageCode;

            // Constructing the exception already reports the message; throwing it only stops
            // generation.
            message.Submit();
        }
    }
}
