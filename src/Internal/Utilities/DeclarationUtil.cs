/*
 * Adds C declarations derived from the CanIf configuration to the generated header and source
 * files through the C code DOM. Each define builder adds one commented block to the header and
 * fills it with one entry per PDU or controller, in list order. CreateControllerSemaphore adds
 * source variables for PDUs shared by several controllers. CreateFailureInjection emits the
 * failure-injection variables and also stores their declarations on the controller and PDU
 * objects.
 */
using System.Linq;
using torneTec.Common.CCodeDom;
using torneTec.Common.CCodeDom.CCodeMembers;
using torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Internal.ModuleView;
using torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Messages;
using torneTec.Veos.Common.Libraries.CodeGenerationBase.Utilities.CCodeDom;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Internal.Utilities
{
    public class DeclarationUtil 
    {
        public static void CreatePduDefinition(CCodeHeaderFile codeFile, ICanIfConfiguration configuration)
        {
            var multiDefines = new CCodeMultiDefineStatement() {Comment = CodeComments.PduDefinition};
            // The block is added before it is filled, so entries added in the loop still end up
            // inside it. With no PDUs, the empty block is still added.
            codeFile.Defines.Add(multiDefines);

            foreach (var pdu in configuration.Pdus)
            {
                var type = new CCodeTypeReference(TargetCodeIdentifier.Type_PduId);
                // Each PDU becomes a define named by its Identifier, whose value is its HandleId
                // typed as a PDU id.
                multiDefines.Defines.Add(new CCodeDefineStatement(pdu.Identifier, pdu.HandleId.ToCodeExpression(type)));
            }
        }

        public static void CreateControllerDefinition(CCodeHeaderFile codeFile, ICanIfConfiguration configuration)
        {
            var multiDefines = new CCodeMultiDefineStatement() {Comment = CodeComments.ControllerDefinition};
            codeFile.Defines.Add(multiDefines);

            foreach (var controller in configuration.Controllers)
            {
                multiDefines.Defines.Add(new CCodeDefineStatement(controller.Identifier, new CCodePrimitiveExpression(controller.HandleId, new CCodeTypeReference(TargetCodeIdentifier.Type_ControllerId))));
            }
        }

        public static void CreateFrameDefinition(CCodeHeaderFile codeFile, ICanIfConfiguration configuration)
        {
            var multiDefines = new CCodeMultiDefineStatement() { Comment = CodeComments.FrameDefintion };
            codeFile.Defines.Add(multiDefines);

            foreach (var pdu in configuration.Pdus)
            {
                // Frames are keyed by GlobalIdentifier and take the CAN id as their value, so a
                // receive PDU with no CAN id carries -1 here.
                multiDefines.Defines.Add(new CCodeDefineStatement(pdu.GlobalIdentifier, new CCodePrimitiveExpression(pdu.CanId, new CCodeTypeReference(TargetCodeIdentifier.Type_CanId))));
            }
        }

        public static void CreateControllerSemaphore(CCodeSourceFile codeFile, ICanIfConfiguration configuration)
        {
            // Only PDUs linked to more than one controller get a semaphore. For example, a PDU
            // with two controllers gets one uint8 variable initialised to 0, named Identifier plus
            // the semaphore suffix.
            var listedPdus = configuration.Pdus.Where(pdu => pdu.Controllers.Count > 1);

            foreach (var pdu in listedPdus)
            {
                var semaphore = new CCodeVariableDefinitionStatement(CCodeBaseType.UInt8, pdu.Identifier + TargetCodeIdentifier.Identifier_Semaphore, 0.ToCodeExpression());
                codeFile.VariableDefinitions.Add(semaphore);
            }
        }

        public static void CreateFailureInjection(CCodeModule codeFile, ICanIfConfiguration configuration)
        {
            codeFile.HeaderFile.VariableDeclarations.Add(new CCodeCommentStatement(CodeComments.FISettings));
            codeFile.SourceFile.VariableDefinitions.Add(new CCodeCommentStatement(CodeComments.FISettings));

            // OfType skips controllers that are not CanIfController instances, so those get no
            // failure-injection variable.
            foreach (var controller in configuration.Controllers.OfType<CanIfController>())
            {
                // The same declaration object goes into the header and is wrapped by the source
                // definition, so both share one name and type. The controller's flag starts at
                // Result_StdOn.
                controller.FiVariableDeclaration = new CCodeVariableDeclarationStatement(CCodeBaseType.UInt8, TargetCodeIdentifier.Identifier_FIController + controller.Identifier);
                codeFile.HeaderFile.VariableDeclarations.Add(controller.FiVariableDeclaration);
                codeFile.SourceFile.VariableDefinitions.Add(new CCodeVariableDefinitionStatement(controller.FiVariableDeclaration, new CCodePrimitiveExpression(TargetCodeIdentifier.Result_StdOn)));
            }

            foreach (var pdu in configuration.Pdus.OfType<CanIfPdu>())
            {
                // Each PDU gets three uint8 variables named from its GlobalIdentifier: the enable
                // flag, which starts at Result_StdOn, and the delay and jitter values, which both
                // start at 0.
                pdu.FiVariableDeclaration = new CCodeVariableDeclarationStatement(CCodeBaseType.UInt8, TargetCodeIdentifier.Identifier_FIMessage + pdu.GlobalIdentifier);
                codeFile.HeaderFile.VariableDeclarations.Add(pdu.FiVariableDeclaration);
                codeFile.SourceFile.VariableDefinitions.Add(new CCodeVariableDefinitionStatement(pdu.FiVariableDeclaration, new CCodePrimitiveExpression(TargetCodeIdentifier.Result_StdOn)));

                pdu.FiDelayVariableDeclaration = new CCodeVariableDeclarationStatement(CCodeBaseType.UInt8, TargetCodeIdentifier.Identifier_FIDelay + pdu.GlobalIdentifier);
                codeFile.HeaderFile.VariableDeclarations.Add(pdu.FiDelayVariableDeclaration);
                codeFile.SourceFile.VariableDefinitions.Add(new CCodeVariableDefinitionStatement(pdu.FiDelayVariableDeclaration, new CCodePrimitiveExpression(0)));

                pdu.FiJitterVariableDeclaration = new CCodeVariableDeclarationStatement(CCodeBaseType.UInt8, TargetCodeIdentifier.Identifier_FIJitter + pdu.GlobalIdentifier);
                codeFile.HeaderFile.VariableDeclarations.Add(pdu.FiJitterVariableDeclaration);
                codeFile.SourceFile.VariableDefinitions.Add(new CCodeVariableDefinitionStatement(pdu.FiJitterVariableDeclaration, new CCodePrimitiveExpression(0)));
            }
        }
    }
}
