// Stand-in for the host's variable description (torneTec.Veos.Common.Libraries.BuilderTypes,
// BuilderCore and CodeGenerationBase .VariableDescription): the groups of variables of the generated
// code that the host offers to its instrumentation tools, with their scaling.
namespace torneTec.Veos.Common.Libraries.BuilderTypes.VariableDescription
{
    using System.Collections.Generic;

    public enum VariableWriteAccess
    {
        ReadWrite
    }

    public abstract class Scaling
    {
        protected Scaling(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public interface IVariableDescriptor
    {
        string ReadableName { get; }

        string VariableName { get; }

        VariableWriteAccess WriteAccess { get; }

        Scaling Scaling { get; }
    }

    public interface IVariableDescriptorGroup
    {
        string ReadableName { get; set; }

        /// <summary>
        /// The parent's path and this group's name, separated by '/'.
        /// </summary>
        string Path { get; }

        List<IVariableDescriptorGroup> Groups { get; }

        List<IVariableDescriptor> Variables { get; }

        void AddVariableDescriptorGroup(IVariableDescriptorGroup group);
    }
}

namespace torneTec.Veos.Common.Libraries.BuilderCore.VariableDescription
{
    using System.Collections.Generic;
    using torneTec.Veos.Common.Libraries.BuilderTypes.VariableDescription;

    public class VariableDescriptorGroup : IVariableDescriptorGroup
    {
        private readonly IVariableDescriptorGroup parent;

        public VariableDescriptorGroup(IVariableDescriptorGroup parent, string name)
        {
            this.parent = parent;
            ReadableName = name;
        }

        public string ReadableName { get; set; }

        public string Path => parent == null ? ReadableName : parent.Path + "/" + ReadableName;

        public List<IVariableDescriptorGroup> Groups { get; } = new List<IVariableDescriptorGroup>();

        public List<IVariableDescriptor> Variables { get; } = new List<IVariableDescriptor>();

        public void AddVariableDescriptorGroup(IVariableDescriptorGroup group) => Groups.Add(group);

        public void AddVariableDescriptor(IVariableDescriptor variable) => Variables.Add(variable);
    }

    /// <summary>
    /// Shows raw values as symbols; a value without a symbol shows DefaultValueName.
    /// </summary>
    public class SymbolBaseScaling : Scaling
    {
        public SymbolBaseScaling(string name) : base(name)
        {
        }

        public string DefaultValueName { get; set; }

        public Dictionary<string, long> Symbols { get; } = new Dictionary<string, long>();

        public void AddNewSymbol(string symbol, long value) => Symbols.Add(symbol, value);
    }

    /// <summary>
    /// Shows a raw value multiplied by Factor.
    /// </summary>
    public class LinearScaling : Scaling
    {
        public LinearScaling(string name) : base(name)
        {
        }

        public double Factor { get; set; }
    }
}

namespace torneTec.Veos.Common.Libraries.CodeGenerationBase.VariableDescription
{
    using torneTec.Common.CCodeDom.CCodeMembers;
    using torneTec.Veos.Common.Libraries.BuilderTypes.VariableDescription;

    /// <summary>
    /// A variable of the generated code, named by its declaration.
    /// </summary>
    public class CodeItemBasedVariableDescriptor : IVariableDescriptor
    {
        private readonly CCodeVariableDeclarationStatement declaration;

        public CodeItemBasedVariableDescriptor(CCodeVariableDeclarationStatement declaration)
        {
            this.declaration = declaration;
        }

        public string ReadableName { get; set; }

        public string VariableName => declaration.Name;

        public VariableWriteAccess WriteAccess { get; set; }

        public Scaling Scaling { get; set; }
    }
}
