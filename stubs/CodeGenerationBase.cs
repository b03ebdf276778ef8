// Stand-in for the host's code generation base (torneTec.Veos.Common.Libraries.CodeGenerationBase and
// BuilderTypes.CodeGeneration / .IO): the host's side of a code generator plug-in, with one public step
// for each of the plug-in's overrides, and the code files it writes into a folder.
namespace torneTec.Veos.Common.Libraries.BuilderTypes.CodeGeneration
{
    public interface ICodeGenerator
    {
    }
}

namespace torneTec.Veos.Common.Libraries.BuilderTypes.IO
{
    using System.Collections.Generic;
    using System.IO;

    public interface ICodeFileCollection
    {
        void Write(string fileName, string content);
    }

    /// <summary>
    /// Writes the generated files into one folder.
    /// </summary>
    public class CodeFileFolder : ICodeFileCollection
    {
        private readonly string folder;

        public CodeFileFolder(string folder)
        {
            this.folder = folder;
        }

        public List<string> FilePaths { get; } = new List<string>();

        public void Write(string fileName, string content)
        {
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, fileName);
            File.WriteAllText(path, content);
            FilePaths.Add(path);
        }
    }
}

namespace torneTec.Veos.Common.Libraries.CodeGenerationBase.Exception
{
    public class CodeGeneratorBaseException : System.Exception
    {
        public CodeGeneratorBaseException(string message) : base(message)
        {
        }
    }
}

namespace torneTec.Veos.Common.Libraries.CodeGenerationBase.MetaData
{
    using System;

    /// <summary>
    /// Marks the class that the host loads as the code generator of a module type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CodeGenerationProviderAttribute : Attribute
    {
        public CodeGenerationProviderAttribute(Type moduleType, string name)
        {
            ModuleType = moduleType;
        }

        public Type ModuleType { get; }

        public Type[] RequiredReferencedModuleConfigurationTypes { get; set; } = new Type[0];
    }
}

namespace torneTec.Veos.Common.Libraries.CodeGenerationBase.Utilities.CCodeDom
{
    using torneTec.Common.CCodeDom;
    using torneTec.Common.CCodeDom.CCodeMembers;

    public static class CCodeExpressionExtensions
    {
        public static CCodeExpression ToCodeExpression(this long value, CCodeTypeReference type) => new CCodePrimitiveExpression(value, type);

        public static CCodeExpression ToCodeExpression(this int value) => new CCodePrimitiveExpression(value);
    }
}

namespace torneTec.Veos.Common.Libraries.CodeGenerationBase.CodeGeneration
{
    using torneTec.Common.CCodeDom;
    using torneTec.Veos.Common.Libraries.BuilderTypes.CodeGeneration;

    /// <summary>
    /// A generated C module; the plug-in fills it in OnFileSaving.
    /// </summary>
    public abstract class GeneratedCodeModule
    {
        protected GeneratedCodeModule(string name, ICodeGenerator generator)
        {
            GeneratedCodeFile = new CCodeModule(name);
        }

        public CCodeModule GeneratedCodeFile { get; }

        protected internal abstract void OnFileSaving();
    }
}

namespace torneTec.Veos.Common.Libraries.CodeGenerationBase
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using torneTec.CmnEcuConfigBaseServices;
    using torneTec.Common.CCodeDom;
    using torneTec.Veos.Common.Libraries.BuilderTypes.CodeGeneration;
    using torneTec.Veos.Common.Libraries.BuilderTypes.IO;
    using torneTec.Veos.Common.Libraries.BuilderTypes.Topology;
    using torneTec.Veos.Common.Libraries.BuilderTypes.VariableDescription;
    using torneTec.Veos.Common.Libraries.CodeGenerationBase.CodeGeneration;
    using torneTec.Veos.Common.Libraries.CodeGenerationBase.MetaData;

    public class CodeGenerationProperties
    {
        public string ModuleConfigurationDefinitionReference { get; set; }

        public List<string> RequiredModuleConfigurationDefinitionReferences { get; set; }
    }

    /// <summary>
    /// The host's side of a code generator: the host sets Configuration and calls the public steps in
    /// this order: CreateModuleView, Validate, StartCodeGeneration, GetAccessibleVariables,
    /// UpdateVpuTopology.
    /// </summary>
    public abstract class FrameCodeGeneratorBase<TModuleView> : ICodeGenerator where TModuleView : class
    {
        private ICodeFileCollection codeFiles;
        private bool codeGenerated;

        protected FrameCodeGeneratorBase()
        {
            var provider = GetType().GetCustomAttribute<CodeGenerationProviderAttribute>();
            Properties = new CodeGenerationProperties
                             {
                                 ModuleConfigurationDefinitionReference = DefinitionReference(provider.ModuleType),
                                 RequiredModuleConfigurationDefinitionReferences = provider.RequiredReferencedModuleConfigurationTypes.Select(DefinitionReference).ToList()
                             };
        }

        public EcuConfiguration Configuration { get; set; }

        public TModuleView ModuleView { get; private set; }

        protected CodeGenerationProperties Properties { get; }

        public TModuleView CreateModuleView()
        {
            ModuleView = CreateModuleViewInternal();
            return ModuleView;
        }

        public bool Validate() => ValidateInternal();

        public bool StartCodeGeneration(ICodeFileCollection codeFiles)
        {
            this.codeFiles = codeFiles;
            try
            {
                codeGenerated = StartCodeGenerationInternal(codeFiles);
                return codeGenerated;
            }
            finally
            {
                this.codeFiles = null;
            }
        }

        /// <summary>
        /// Offers the generated code's variables; ignored until code has been generated.
        /// </summary>
        public void GetAccessibleVariables(IVariableDescriptorGroup variables)
        {
            if (codeGenerated)
            {
                GetAccessibleVariablesInternal(variables);
            }
        }

        public bool UpdateVpuTopology(IVpuTopology vpuTopology) => UpdateVpuTopologyInternal(vpuTopology);

        protected abstract TModuleView CreateModuleViewInternal();

        protected abstract bool ValidateInternal();

        protected abstract bool StartCodeGenerationInternal(ICodeFileCollection codeFiles);

        protected abstract void GetAccessibleVariablesInternal(IVariableDescriptorGroup variables);

        protected abstract bool UpdateVpuTopologyInternal(IVpuTopology vpuTopology);

        /// <summary>
        /// Lets the module fill itself, then writes its header and source file into the running
        /// code generation step's files.
        /// </summary>
        protected void Save(GeneratedCodeModule module)
        {
            module.OnFileSaving();
            foreach (var file in new CCodeFile[] { module.GeneratedCodeFile.HeaderFile, module.GeneratedCodeFile.SourceFile })
            {
                codeFiles.Write(file.FileName, file.Render());
            }
        }

        /// <summary>
        /// Removes the items that match <paramref name="predicate"/> and whose name is not among
        /// <paramref name="names"/>.
        /// </summary>
        protected void RemoveTopologyItemsWithoutNameReference<T>(TopologyItemCollection<T> items, IEnumerable<string> names, Func<T, bool> predicate) where T : TopologyItem, new()
        {
            var kept = new HashSet<string>(names);
            foreach (var item in items.Where(item => predicate(item) && !kept.Contains(item.Name)).ToList())
            {
                items.Remove(item);
            }
        }

        private static string DefinitionReference(Type moduleType) => moduleType.GetCustomAttribute<DefinitionRefAttribute>().DefinitionRef;
    }
}
