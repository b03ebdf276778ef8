/*
 * Builds the C functions of the CanIf module from the configuration, using only its CanIfPdu and
 * CanIfController instances. CreateIncludes adds an include, and each other Create method adds one
 * function through AddFunction, which puts it in both the header and the source file of the
 * CCodeModule. The generated functions call one another. The transmit function maps a PDU handle
 * to its frame identifier and returns the CAN write function's result. Both the CAN write function
 * and the receive indication ask the failure-injection lookup, per controller, whether a frame may
 * pass. Transmit, receive indication and confirmation dispatch through nested condition statements
 * that Chain ends with an error report.
 */
using System.Collections.Generic;
using System.Linq;
using torneTec.Common.CCodeDom;
using torneTec.Common.CCodeDom.CCodeMembers;
using torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Internal.ModuleView;
using torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Messages;
using torneTec.Veos.Common.Libraries.CodeGenerationBase.Utilities.CCodeDom;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Internal.Utilities
{
    public class FunctionUtil
    {
        public static void CreateIncludes(CCodeModule codeFile, ICanIfConfiguration configuration)
        {
            // The source file includes the module's own header by its file name; AddFunction puts
            // every function created here into that header as well.
            codeFile.SourceFile.Includes.Add(new CCodeIncludeStatement(codeFile.HeaderFile.FileName));
        }

        /// <summary>
        /// The generated lookup takes a CAN id and a controller id and returns Result_OK only
        /// through the guard; in every other case it falls through to Result_NOK.
        /// </summary>
        public static void CreateFailureInjectionLookup(CCodeModule codeFile, ICanIfConfiguration configuration)
        {
            var function = AddFunction(codeFile, new CCodeTypeReference(TargetCodeIdentifier.Type_StdReturn), TargetCodeIdentifier.Function_FailureInjection);
            function.Comment = CodeComments.FunctionFailIn;
            function.Parameters.Add(new CCodeParameterDeclaration(new CCodeTypeReference(TargetCodeIdentifier.Type_CanId), TargetCodeIdentifier.Identifier_MessageId));
            function.Parameters.Add(new CCodeParameterDeclaration(new CCodeTypeReference(TargetCodeIdentifier.Type_ControllerId), TargetCodeIdentifier.Identifier_ControllerId));

            // A frame passes when its message switch and the controller's switch are both on.
            var messages = configuration.Pdus.OfType<CanIfPdu>()
                .Select(pdu => SwitchIsOn(TargetCodeIdentifier.Identifier_MessageId, pdu.GlobalIdentifier, pdu.FiVariableDeclaration)).ToList();
            var controllers = configuration.Controllers.OfType<CanIfController>()
                .Select(controller => SwitchIsOn(TargetCodeIdentifier.Identifier_ControllerId, controller.Identifier, controller.FiVariableDeclaration)).ToList();

            // Combine folds with Aggregate and no seed, which throws on an empty sequence, so the
            // guard is built only when both lists have entries. With no PDUs or no controllers the
            // function holds just the Result_NOK return, and the lookup blocks every frame.
            if (messages.Count > 0 && controllers.Count > 0)
            {
                // With PDUs A and B and controller C the condition is ((A matches and A's switch
                // on) or (B matches and B's switch on)) and (C matches and C's switch on).
                var guard = new CCodeConditionStatement(Combine(CCodeBinaryOperatorType.BooleanAnd, new[] { Combine(CCodeBinaryOperatorType.BooleanOr, messages), Combine(CCodeBinaryOperatorType.BooleanOr, controllers) }));
                guard.TrueStatements.Add(new CCodeCommentStatement(CodeComments.FIReturn));
                guard.TrueStatements.Add(new CCodeReturnStatement(new CCodePrimitiveExpression(TargetCodeIdentifier.Result_OK)));
                function.Statements.Add(new CCodeCommentStatement(CodeComments.FIGuard));
                function.Statements.Add(guard);
            }

            // Reached when the guard is false or was never emitted.
            function.Statements.Add(new CCodeCommentStatement(CodeComments.StdReturn));
            function.Statements.Add(new CCodeReturnStatement(new CCodePrimitiveExpression(TargetCodeIdentifier.Result_NOK)));
        }

        /// <summary>
        /// Each transmit PDU gets its own if statement compared against its global identifier.
        /// These ifs follow one another and are not chained, so an id that matches none of them
        /// runs no branch and returns the initial Result_OK.
        /// </summary>
        public static void CreateCanWrite(CCodeModule codeFile, ICanIfConfiguration configuration)
        {
            var function = AddFunction(codeFile, new CCodeTypeReference(TargetCodeIdentifier.Type_StdReturn), TargetCodeIdentifier.Function_CanWrite);
            function.Parameters.Add(new CCodeParameterDeclaration(new CCodeTypeReference(TargetCodeIdentifier.Type_CanId), TargetCodeIdentifier.Identifier_MessageId));
            function.Parameters.Add(new CCodeParameterDeclaration(new CCodeTypeReference(TargetCodeIdentifier.Type_PduInfo) { IsPointer = true }, TargetCodeIdentifier.Parameter_PduInfoPtr));

            var success = new CCodeVariableReferenceExpression(TargetCodeIdentifier.Identifier_Success);
            var infoPtr = new CCodeVariableReferenceExpression(TargetCodeIdentifier.Parameter_PduInfoPtr);
            // success starts at Result_OK and turns to Result_NOK when any one controller's lookup
            // blocks the frame. One blocked controller makes the whole call report Result_NOK,
            // even when the others sent it.
            function.Statements.Add(new CCodeVariableDefinitionStatement(new CCodeTypeReference(TargetCodeIdentifier.Type_StdReturn), TargetCodeIdentifier.Identifier_Success, new CCodePrimitiveExpression(TargetCodeIdentifier.Result_OK)));

            foreach (var pdu in configuration.Pdus.OfType<CanIfPdu>().Where(pdu => pdu.Direction == PduDirection.Transmit))
            {
                var frame = new CCodeVariableReferenceExpression(pdu.GlobalIdentifier);
                var branch = new CCodeConditionStatement(Equal(TargetCodeIdentifier.Identifier_MessageId, frame));
                branch.TrueStatements.Add(new CCodeCommentStatement(string.Format(CodeComments.FunctionCanWrite, pdu.GlobalIdentifier)));

                // A PDU sent on several controllers holds its semaphore while it is sent.
                var semaphore = new CCodeVariableReferenceExpression(pdu.Identifier + TargetCodeIdentifier.Identifier_Semaphore);
                // With a single controller no semaphore statements are emitted. Otherwise the 1
                // here and the 0 after the loop bracket all the sends, which depends on the order
                // in which statements are added.
                if (pdu.Controllers.Count > 1)
                {
                    branch.TrueStatements.Add(new CCodeAssignStatement(semaphore, 1.ToCodeExpression()));
                }

                foreach (var controller in pdu.Controllers)
                {
                    // For each controller the lookup must return Result_OK before the bus transmit
                    // call. That call gets the controller, the frame, 1 or 0 for an extended id,
                    // the DLC and SDU pointer read through the PDU info pointer (->), and the
                    // PDU's delay and jitter variables.
                    var send = new CCodeConditionStatement(LookupPasses(frame, controller, CCodeBinaryOperatorType.IdentityEquality));
                    send.TrueStatements.Add(new CCodeExpressionStatement(new CCodeFunctionCallExpression(
                        TargetCodeIdentifier.Function_BusTransmit,
                        new CCodeVariableReferenceExpression(controller.Identifier),
                        frame,
                        (pdu.IsExtended ? 1 : 0).ToCodeExpression(),
                        new CCodeFieldReferenceExpression(infoPtr, TargetCodeIdentifier.Identifier_SduDlc, true),
                        new CCodeFieldReferenceExpression(infoPtr, TargetCodeIdentifier.Identifier_SduPtr, true),
                        new CCodeVariableReferenceExpression(pdu.FiDelayVariableDeclaration.Name),
                        new CCodeVariableReferenceExpression(pdu.FiJitterVariableDeclaration.Name))));
                    // A blocked controller reports the frame through ShowError and marks the call
                    // as failed, but the loop still tries the remaining controllers.
                    send.FalseStatements.AddRange(ShowError(CodeComments.ErrorFailureInjectionSend, frame));
                    send.FalseStatements.Add(new CCodeAssignStatement(success, new CCodePrimitiveExpression(TargetCodeIdentifier.Result_NOK)));
                    branch.TrueStatements.Add(send);
                }

                if (pdu.Controllers.Count > 1)
                {
                    branch.TrueStatements.Add(new CCodeAssignStatement(semaphore, 0.ToCodeExpression()));
                }

                function.Statements.Add(branch);
            }

            function.Statements.Add(new CCodeCommentStatement(CodeComments.StdReturn));
            function.Statements.Add(new CCodeReturnStatement(success));
        }

        /// <summary>
        /// Maps a PDU handle to its frame. TxPduId is compared with the PDU's Identifier, and the
        /// matching branch returns the CAN write call made with the PDU's GlobalIdentifier. For
        /// example, a PDU P1 with global identifier G1 gives "if (TxPduId == P1) return
        /// CanWrite(G1, PduInfoPtr)".
        /// </summary>
        public static void CreateTransmit(CCodeModule codeFile, ICanIfConfiguration configuration)
        {
            var function = AddFunction(codeFile, new CCodeTypeReference(TargetCodeIdentifier.Type_StdReturn), TargetCodeIdentifier.Function_Transmit);
            function.Parameters.Add(new CCodeParameterDeclaration(new CCodeTypeReference(TargetCodeIdentifier.Type_PduId), TargetCodeIdentifier.Parameter_TxPduId));
            function.Parameters.Add(new CCodeParameterDeclaration(new CCodeTypeReference(TargetCodeIdentifier.Type_PduInfo) { IsPointer = true }, TargetCodeIdentifier.Parameter_PduInfoPtr));

            var branches = new List<CCodeConditionStatement>();
            foreach (var pdu in configuration.Pdus.OfType<CanIfPdu>().Where(pdu => pdu.Direction == PduDirection.Transmit))
            {
                var branch = new CCodeConditionStatement(Equal(TargetCodeIdentifier.Parameter_TxPduId, new CCodeVariableReferenceExpression(pdu.Identifier)));
                branch.TrueStatements.Add(new CCodeCommentStatement(string.Format(CodeComments.FunctionTransmit, pdu.Identifier)));
                branch.TrueStatements.Add(new CCodeReturnStatement(new CCodeFunctionCallExpression(
                    TargetCodeIdentifier.Function_CanWrite,
                    new CCodeVariableReferenceExpression(pdu.GlobalIdentifier),
                    new CCodeVariableReferenceExpression(TargetCodeIdentifier.Parameter_PduInfoPtr))));
                branches.Add(branch);
            }

            // ShowError returns a new list on every call, so the Result_NOK return added here ends
            // only this function's final else, where an unknown handle is reported.
            var unknown = ShowError(CodeComments.ErrorPduUnknown, new CCodeVariableReferenceExpression(TargetCodeIdentifier.Parameter_TxPduId));
            unknown.Add(new CCodeReturnStatement(new CCodePrimitiveExpression(TargetCodeIdentifier.Result_NOK)));
            function.Statements.AddRange(Chain(branches, unknown));
        }

        /// <summary>
        /// Receive PDUs are matched on the CAN id against their GlobalIdentifier. Inside a matching
        /// branch the frame can be dropped by the lookup, then by the DLC check; if it survives
        /// both, it is copied into the local PDU info and forwarded.
        /// </summary>
        public static void CreateRxIndication(CCodeModule codeFile, ICanIfConfiguration configuration)
        {
            var function = AddFunction(codeFile, CCodeBaseType.Void, TargetCodeIdentifier.Function_RxIndication);
            // The SDU parameter is declared as a pointer to uint8.
            var sduPtrType = CCodeBaseType.UInt8;
            sduPtrType.IsPointer = true;
            function.Parameters.Add(new CCodeParameterDeclaration(new CCodeTypeReference(TargetCodeIdentifier.Type_Hrh), TargetCodeIdentifier.Parameter_Hrh));
            function.Parameters.Add(new CCodeParameterDeclaration(new CCodeTypeReference(TargetCodeIdentifier.Type_CanId), TargetCodeIdentifier.Parameter_CanId));
            function.Parameters.Add(new CCodeParameterDeclaration(CCodeBaseType.UInt8, TargetCodeIdentifier.Parameter_Dlc));
            function.Parameters.Add(new CCodeParameterDeclaration(sduPtrType, TargetCodeIdentifier.Parameter_SduPtr));

            var pduInfo = new CCodeVariableReferenceExpression(TargetCodeIdentifier.Identifier_PduInfo);
            var dlc = new CCodeVariableReferenceExpression(TargetCodeIdentifier.Parameter_Dlc);
            // The local PDU info is defined without an initial value. Only its SduPtr and SduDlc
            // members are set before its address is passed on.
            function.Statements.Add(new CCodeVariableDefinitionStatement(new CCodeTypeReference(TargetCodeIdentifier.Type_PduInfo), TargetCodeIdentifier.Identifier_PduInfo));

            var branches = new List<CCodeConditionStatement>();
            foreach (var pdu in configuration.Pdus.OfType<CanIfPdu>().Where(pdu => pdu.Direction == PduDirection.Receive))
            {
                var frame = new CCodeVariableReferenceExpression(pdu.GlobalIdentifier);
                var branch = new CCodeConditionStatement(Equal(TargetCodeIdentifier.Parameter_CanId, frame));
                branch.TrueStatements.Add(new CCodeCommentStatement(string.Format(CodeComments.FunctionRxIndication, pdu.GlobalIdentifier, pdu.Identifier)));

                // The frame is dropped when the lookup lets it through on none of its controllers.
                if (pdu.Controllers.Count > 0)
                {
                    // For controllers C1 and C2 the condition is lookup(G, C1) != OK && lookup(G,
                    // C2) != OK, so one passing controller is enough to keep the frame. The Count
                    // check above avoids Aggregate on an empty list, which means a PDU with no
                    // controllers is never blocked here.
                    var blocked = new CCodeConditionStatement(Combine(CCodeBinaryOperatorType.BooleanAnd, pdu.Controllers.Select(controller => LookupPasses(frame, controller, CCodeBinaryOperatorType.IdentityInequality))));
                    blocked.TrueStatements.AddRange(ShowError(CodeComments.ErrorFailureInjectionReceive, new CCodeVariableReferenceExpression(TargetCodeIdentifier.Parameter_CanId)));
                    blocked.TrueStatements.Add(new CCodeReturnStatement());
                    branch.TrueStatements.Add(blocked);
                }

                // The DLC check is emitted only when DataLengthCheck is set, and it rejects only
                // shorter frames. With pdu.Dlc 8, a received DLC of 6 is reported and the function
                // returns, while 8 or more passes.
                if (configuration.DataLengthCheck)
                {
                    branch.TrueStatements.Add(new CCodeCommentStatement(string.Format(CodeComments.CanDlcCheck, TargetCodeIdentifier.Parameter_Dlc, pdu.Dlc)));
                    var dlcCheck = new CCodeConditionStatement(new CCodeBinaryOperatorExpression(dlc, CCodeBinaryOperatorType.LessThan, new CCodePrimitiveExpression(pdu.Dlc)));
                    dlcCheck.TrueStatements.AddRange(ShowError(CodeComments.ErrorDlcCheck, dlc));
                    dlcCheck.TrueStatements.Add(new CCodeReturnStatement());
                    branch.TrueStatements.Add(dlcCheck);
                }

                // The members are reached with "." because the PDU info is a local struct here,
                // unlike the pointer parameter in the CAN write function.
                branch.TrueStatements.Add(new CCodeAssignStatement(new CCodeFieldReferenceExpression(pduInfo, TargetCodeIdentifier.Identifier_SduPtr, false), new CCodeVariableReferenceExpression(TargetCodeIdentifier.Parameter_SduPtr)));
                branch.TrueStatements.Add(new CCodeAssignStatement(new CCodeFieldReferenceExpression(pduInfo, TargetCodeIdentifier.Identifier_SduDlc, false), dlc));
                // Without a FunctionCall the branch still checks the frame and fills the PDU info,
                // but forwards nothing. With one, the upper layer gets TargetPduName and the
                // address of the local PDU info.
                if (!string.IsNullOrEmpty(pdu.FunctionCall))
                {
                    branch.TrueStatements.Add(new CCodeExpressionStatement(new CCodeFunctionCallExpression(pdu.FunctionCall, new CCodeVariableReferenceExpression(pdu.TargetPduName), new CCodeAddressOfExpression(pduInfo))));
                }

                branches.Add(branch);
            }

            // A CAN id that matches no receive PDU is only reported. The function is void, so no
            // return follows the report.
            function.Statements.AddRange(Chain(branches, ShowError(CodeComments.ErrorHrhCanId, new CCodeVariableReferenceExpression(TargetCodeIdentifier.Parameter_CanId))));
        }

        /// <summary>
        /// Matches TxPduId against each transmit PDU's Identifier, as the transmit function does,
        /// and passes only TargetPduName to the PDU's FunctionCall when one is set.
        /// </summary>
        public static void CreateTxConfirmation(CCodeModule codeFile, ICanIfConfiguration configuration)
        {
            var function = AddFunction(codeFile, CCodeBaseType.Void, TargetCodeIdentifier.Function_TxConfirmation);
            function.Parameters.Add(new CCodeParameterDeclaration(new CCodeTypeReference(TargetCodeIdentifier.Type_PduId), TargetCodeIdentifier.Parameter_TxPduId));

            var branches = new List<CCodeConditionStatement>();
            foreach (var pdu in configuration.Pdus.OfType<CanIfPdu>().Where(pdu => pdu.Direction == PduDirection.Transmit))
            {
                var branch = new CCodeConditionStatement(Equal(TargetCodeIdentifier.Parameter_TxPduId, new CCodeVariableReferenceExpression(pdu.Identifier)));
                branch.TrueStatements.Add(new CCodeCommentStatement(string.Format(CodeComments.FunctionTxConfirmation, pdu.Identifier)));
                if (!string.IsNullOrEmpty(pdu.FunctionCall))
                {
                    branch.TrueStatements.Add(new CCodeExpressionStatement(new CCodeFunctionCallExpression(pdu.FunctionCall, new CCodeVariableReferenceExpression(pdu.TargetPduName))));
                }

                branches.Add(branch);
            }

            // An unknown handle is reported in the chain's final else.
            function.Statements.AddRange(Chain(branches, ShowError(CodeComments.ErrorPduUnknown, new CCodeVariableReferenceExpression(TargetCodeIdentifier.Parameter_TxPduId))));
        }

        /// <summary>
        /// Defines the function in the source file and declares its prototype in the header.
        /// </summary>
        private static CCodeFunction AddFunction(CCodeModule codeFile, CCodeTypeReference returnType, string name)
        {
            // The same object goes into both lists, so parameters and statements added after
            // AddFunction returns belong to the function in the header and in the source file
            // alike.
            var function = new CCodeFunction(returnType, name);
            codeFile.HeaderFile.Functions.Add(function);
            codeFile.SourceFile.Functions.Add(function);
            return function;
        }

        private static CCodeExpression Equal(string variable, CCodeExpression value)
        {
            // Builds "variable == value", with the left side always a plain name.
            return new CCodeBinaryOperatorExpression(new CCodeVariableReferenceExpression(variable), CCodeBinaryOperatorType.IdentityEquality, value);
        }

        private static CCodeExpression SwitchIsOn(string variable, string define, CCodeVariableDeclarationStatement fiSwitch)
        {
            // Builds "(variable == define) && (switch == Result_StdOn)", the term for one PDU or
            // one controller in the lookup's guard.
            return new CCodeBinaryOperatorExpression(Equal(variable, new CCodeVariableReferenceExpression(define)), CCodeBinaryOperatorType.BooleanAnd, Equal(fiSwitch.Name, new CCodePrimitiveExpression(TargetCodeIdentifier.Result_StdOn)));
        }

        /// <summary>
        /// Compares the lookup's answer for the frame on the controller with Result_OK.
        /// </summary>
        private static CCodeExpression LookupPasses(CCodeExpression frame, ICanIfController controller, CCodeBinaryOperatorType comparison)
        {
            // The lookup is called with the frame and the controller's Identifier. Callers pass
            // IdentityEquality to ask whether the frame passes, and IdentityInequality to ask
            // whether it is blocked.
            var lookup = new CCodeFunctionCallExpression(TargetCodeIdentifier.Function_FailureInjection, frame, new CCodeVariableReferenceExpression(controller.Identifier));
            return new CCodeBinaryOperatorExpression(lookup, comparison, new CCodePrimitiveExpression(TargetCodeIdentifier.Result_OK));
        }

        private static CCodeExpression Combine(CCodeBinaryOperatorType operatorType, IEnumerable<CCodeExpression> operands)
        {
            // This is a left fold, so operands a, b, c become ((a op b) op c). Aggregate throws
            // InvalidOperationException on an empty sequence, so every caller checks for entries
            // first.
            return operands.Aggregate((left, right) => new CCodeBinaryOperatorExpression(left, operatorType, right));
        }

        private static List<CCodeStatement> ShowError(string comment, CCodeExpression value)
        {
            // The report is a comment plus a ShowMessage call with the module number, the error
            // message id and the offending value.
            return new List<CCodeStatement>
                       {
                           new CCodeCommentStatement(comment),
                           new CCodeExpressionStatement(new CCodeFunctionCallExpression(
                               TargetCodeIdentifier.Function_ShowMessage,
                               new CCodeVariableReferenceExpression(TargetCodeIdentifier.Identifier_ModuleNumber),
                               new CCodeVariableReferenceExpression(TargetCodeIdentifier.Result_ErrorMsg),
                               value))
                       };
        }

        /// <summary>
        /// Joins the branches into one if / else if chain whose last else holds <paramref name="otherwise"/>.
        /// </summary>
        private static List<CCodeStatement> Chain(List<CCodeConditionStatement> branches, List<CCodeStatement> otherwise)
        {
            // Walks backwards, putting the current tail into each branch's FalseStatements and
            // then making that branch the new tail. For branches A, B, C and error E: C gets E, B
            // gets [C], A gets [B], and the result is [A]. With no branches the result is
            // otherwise itself. The branches are changed in place.
            var last = otherwise;
            for (var index = branches.Count - 1; index >= 0; index--)
            {
                branches[index].FalseStatements.AddRange(last);
                last = new List<CCodeStatement> { branches[index] };
            }

            return last;
        }
    }
}
