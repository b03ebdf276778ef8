/*
 * Assembles the generated CanIf C module when its file is saved, using the configuration view to
 * drive a fixed sequence of declaration and function builders. When enabled, failure-injection
 * variables are emitted first, so the declarations stored on each controller and PDU object
 * already exist when the later FunctionUtil calls run. Type definitions go to the header and
 * controller semaphores to the source, while the function builders receive the whole module.
 */
using torneTec.Veos.Common.Libraries.BuilderTypes.CodeGeneration;
using torneTec.Veos.Common.Libraries.CodeGenerationBase.CodeGeneration;
using torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Internal.ModuleView;
using torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Internal.Utilities;

namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator.Internal.CompileUnits
{
    internal class CanIfImplemenation : GeneratedCodeModule
    {
        private readonly ICanIfConfiguration moduleView;

        public CanIfImplemenation(ICodeGenerator generator, ICanIfConfiguration moduleView) : base("CanIf", generator)
        {
            this.moduleView = moduleView;
        }

        protected override void OnFileSaving()
        {
            // When this is false, no failure-injection variables or lookup are emitted, and the Fi
            // declaration properties on controllers and PDUs stay unset.
            if (moduleView.FailureInjectionEnabled)
            {
                DeclarationUtil.CreateFailureInjection(base.GeneratedCodeFile, moduleView);
                FunctionUtil.CreateFailureInjectionLookup(base.GeneratedCodeFile, moduleView);
            }

            DeclarationUtil.CreatePduDefinition(base.GeneratedCodeFile.HeaderFile, moduleView);
            DeclarationUtil.CreateFrameDefinition(base.GeneratedCodeFile.HeaderFile, moduleView);
            DeclarationUtil.CreateControllerDefinition(base.GeneratedCodeFile.HeaderFile, moduleView);
            DeclarationUtil.CreateControllerSemaphore(base.GeneratedCodeFile.SourceFile, moduleView);
            FunctionUtil.CreateIncludes(base.GeneratedCodeFile, moduleView);
            FunctionUtil.CreateCanWrite(base.GeneratedCodeFile, moduleView);
            FunctionUtil.CreateRxIndication(base.GeneratedCodeFile, moduleView);
            FunctionUtil.CreateTxConfirmation(base.GeneratedCodeFile, moduleView);
            FunctionUtil.CreateTransmit(base.GeneratedCodeFile, moduleView);
        }
    }
}
