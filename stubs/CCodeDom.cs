// Stand-in for the host's C code model (torneTec.Common.CCodeDom and .CCodeMembers): a module of one
// header and one source file, built from statement and expression objects that each render their C
// text.
namespace torneTec.Common.CCodeDom
{
    using System.Collections.Generic;
    using System.Text;
    using torneTec.Common.CCodeDom.CCodeMembers;

    public class CCodeTypeReference
    {
        public CCodeTypeReference(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool IsPointer { get; set; }

        public string Render() => IsPointer ? Name + "*" : Name;
    }

    public static class CCodeBaseType
    {
        public static CCodeTypeReference UInt8 => new CCodeTypeReference("uint8");

        public static CCodeTypeReference Void => new CCodeTypeReference("void");
    }

    /// <summary>
    /// A C module: the header and source file named after it.
    /// </summary>
    public class CCodeModule
    {
        public CCodeModule(string name)
        {
            HeaderFile = new CCodeHeaderFile(name + ".h");
            SourceFile = new CCodeSourceFile(name + ".c");
        }

        public CCodeHeaderFile HeaderFile { get; }

        public CCodeSourceFile SourceFile { get; }
    }

    public abstract class CCodeFile
    {
        protected CCodeFile(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }

        public List<CCodeIncludeStatement> Includes { get; } = new List<CCodeIncludeStatement>();

        public List<CCodeFunction> Functions { get; } = new List<CCodeFunction>();

        public abstract string Render();

        protected static void RenderBlock(StringBuilder text, IReadOnlyCollection<CCodeStatement> statements)
        {
            foreach (var statement in statements)
            {
                statement.Render(text, string.Empty);
            }

            if (statements.Count > 0)
            {
                text.AppendLine();
            }
        }
    }

    /// <summary>
    /// Renders includes, defines, variable declarations (extern) and function prototypes.
    /// </summary>
    public class CCodeHeaderFile : CCodeFile
    {
        public CCodeHeaderFile(string fileName) : base(fileName)
        {
        }

        public List<CCodeStatement> Defines { get; } = new List<CCodeStatement>();

        public List<CCodeStatement> VariableDeclarations { get; } = new List<CCodeStatement>();

        public override string Render()
        {
            var text = new StringBuilder();
            RenderBlock(text, Includes);
            RenderBlock(text, Defines);
            RenderBlock(text, VariableDeclarations);
            Functions.ForEach(function => function.RenderPrototype(text));
            return text.ToString();
        }
    }

    /// <summary>
    /// Renders includes, variable definitions and function definitions.
    /// </summary>
    public class CCodeSourceFile : CCodeFile
    {
        public CCodeSourceFile(string fileName) : base(fileName)
        {
        }

        public List<CCodeStatement> VariableDefinitions { get; } = new List<CCodeStatement>();

        public override string Render()
        {
            var text = new StringBuilder();
            RenderBlock(text, Includes);
            RenderBlock(text, VariableDefinitions);
            Functions.ForEach(function => function.RenderDefinition(text));
            return text.ToString();
        }
    }
}

namespace torneTec.Common.CCodeDom.CCodeMembers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    public abstract class CCodeExpression
    {
        public abstract string Render();
    }

    /// <summary>
    /// A literal value, written as it is; with a type it is cast: ((uint16)0).
    /// </summary>
    public class CCodePrimitiveExpression : CCodeExpression
    {
        private readonly object value;
        private readonly CCodeTypeReference type;

        public CCodePrimitiveExpression(object value, CCodeTypeReference type = null)
        {
            this.value = value;
            this.type = type;
        }

        public override string Render()
        {
            var text = Convert.ToString(value, CultureInfo.InvariantCulture);
            return type == null ? text : $"(({type.Render()}){text})";
        }
    }

    public class CCodeVariableReferenceExpression : CCodeExpression
    {
        private readonly string name;

        public CCodeVariableReferenceExpression(string name)
        {
            this.name = name;
        }

        public override string Render() => name;
    }

    /// <summary>
    /// A struct member, reached through a pointer (->) or directly (.).
    /// </summary>
    public class CCodeFieldReferenceExpression : CCodeExpression
    {
        private readonly CCodeExpression target;
        private readonly string fieldName;
        private readonly bool throughPointer;

        public CCodeFieldReferenceExpression(CCodeExpression target, string fieldName, bool throughPointer)
        {
            this.target = target;
            this.fieldName = fieldName;
            this.throughPointer = throughPointer;
        }

        public override string Render() => target.Render() + (throughPointer ? "->" : ".") + fieldName;
    }

    public class CCodeAddressOfExpression : CCodeExpression
    {
        private readonly CCodeExpression target;

        public CCodeAddressOfExpression(CCodeExpression target)
        {
            this.target = target;
        }

        public override string Render() => "&" + target.Render();
    }

    public enum CCodeBinaryOperatorType
    {
        IdentityEquality,
        IdentityInequality,
        LessThan,
        BooleanAnd,
        BooleanOr
    }

    public class CCodeBinaryOperatorExpression : CCodeExpression
    {
        private static readonly string[] Operators = { "==", "!=", "<", "&&", "||" };
        private readonly CCodeExpression left;
        private readonly CCodeBinaryOperatorType operatorType;
        private readonly CCodeExpression right;

        public CCodeBinaryOperatorExpression(CCodeExpression left, CCodeBinaryOperatorType operatorType, CCodeExpression right)
        {
            this.left = left;
            this.operatorType = operatorType;
            this.right = right;
        }

        public override string Render() => $"{Operand(left)} {Operators[(int)operatorType]} {Operand(right)}";

        private static string Operand(CCodeExpression operand) => operand is CCodeBinaryOperatorExpression ? $"({operand.Render()})" : operand.Render();
    }

    public class CCodeFunctionCallExpression : CCodeExpression
    {
        private readonly string functionName;
        private readonly CCodeExpression[] arguments;

        public CCodeFunctionCallExpression(string functionName, params CCodeExpression[] arguments)
        {
            this.functionName = functionName;
            this.arguments = arguments;
        }

        public override string Render() => $"{functionName}({string.Join(", ", arguments.Select(argument => argument.Render()))})";
    }

    public abstract class CCodeStatement
    {
        public abstract void Render(StringBuilder text, string indent);
    }

    public class CCodeCommentStatement : CCodeStatement
    {
        private readonly string comment;

        public CCodeCommentStatement(string comment)
        {
            this.comment = comment;
        }

        public override void Render(StringBuilder text, string indent) => text.AppendLine($"{indent}/* {comment} */");
    }

    public class CCodeIncludeStatement : CCodeStatement
    {
        private readonly string fileName;

        public CCodeIncludeStatement(string fileName)
        {
            this.fileName = fileName;
        }

        public override void Render(StringBuilder text, string indent) => text.AppendLine($"#include \"{fileName}\"");
    }

    public class CCodeDefineStatement : CCodeStatement
    {
        private readonly string name;
        private readonly CCodeExpression value;

        public CCodeDefineStatement(string name, CCodeExpression value)
        {
            this.name = name;
            this.value = value;
        }

        public override void Render(StringBuilder text, string indent) => text.AppendLine($"#define {name} {value.Render()}");
    }

    /// <summary>
    /// A block of defines under one comment.
    /// </summary>
    public class CCodeMultiDefineStatement : CCodeStatement
    {
        public string Comment { get; set; }

        public List<CCodeDefineStatement> Defines { get; } = new List<CCodeDefineStatement>();

        public override void Render(StringBuilder text, string indent)
        {
            new CCodeCommentStatement(Comment).Render(text, indent);
            Defines.ForEach(define => define.Render(text, indent));
        }
    }

    /// <summary>
    /// A variable declared for other files: extern uint8 name;
    /// </summary>
    public class CCodeVariableDeclarationStatement : CCodeStatement
    {
        public CCodeVariableDeclarationStatement(CCodeTypeReference type, string name)
        {
            Type = type;
            Name = name;
        }

        public CCodeTypeReference Type { get; }

        public string Name { get; }

        public override void Render(StringBuilder text, string indent) => text.AppendLine($"{indent}extern {Type.Render()} {Name};");
    }

    /// <summary>
    /// A variable defined here, with its initial value if one is given.
    /// </summary>
    public class CCodeVariableDefinitionStatement : CCodeStatement
    {
        private readonly CCodeTypeReference type;
        private readonly string name;
        private readonly CCodeExpression initialValue;

        public CCodeVariableDefinitionStatement(CCodeTypeReference type, string name, CCodeExpression initialValue = null)
        {
            this.type = type;
            this.name = name;
            this.initialValue = initialValue;
        }

        public CCodeVariableDefinitionStatement(CCodeVariableDeclarationStatement declaration, CCodeExpression initialValue)
            : this(declaration.Type, declaration.Name, initialValue)
        {
        }

        public override void Render(StringBuilder text, string indent) =>
            text.AppendLine(initialValue == null ? $"{indent}{type.Render()} {name};" : $"{indent}{type.Render()} {name} = {initialValue.Render()};");
    }

    public class CCodeExpressionStatement : CCodeStatement
    {
        private readonly CCodeExpression expression;

        public CCodeExpressionStatement(CCodeExpression expression)
        {
            this.expression = expression;
        }

        public override void Render(StringBuilder text, string indent) => text.AppendLine($"{indent}{expression.Render()};");
    }

    public class CCodeAssignStatement : CCodeStatement
    {
        private readonly CCodeExpression left;
        private readonly CCodeExpression right;

        public CCodeAssignStatement(CCodeExpression left, CCodeExpression right)
        {
            this.left = left;
            this.right = right;
        }

        public override void Render(StringBuilder text, string indent) => text.AppendLine($"{indent}{left.Render()} = {right.Render()};");
    }

    public class CCodeReturnStatement : CCodeStatement
    {
        private readonly CCodeExpression value;

        public CCodeReturnStatement(CCodeExpression value = null)
        {
            this.value = value;
        }

        public override void Render(StringBuilder text, string indent) => text.AppendLine(value == null ? $"{indent}return;" : $"{indent}return {value.Render()};");
    }

    /// <summary>
    /// if / else; an else branch holding one condition alone is written as else if.
    /// </summary>
    public class CCodeConditionStatement : CCodeStatement
    {
        private readonly CCodeExpression condition;

        public CCodeConditionStatement(CCodeExpression condition)
        {
            this.condition = condition;
        }

        public List<CCodeStatement> TrueStatements { get; } = new List<CCodeStatement>();

        public List<CCodeStatement> FalseStatements { get; } = new List<CCodeStatement>();

        public override void Render(StringBuilder text, string indent) => Render(text, indent, indent);

        private void Render(StringBuilder text, string indent, string lead)
        {
            text.AppendLine($"{lead}if ({condition.Render()})");
            CCodeFunction.RenderBody(text, TrueStatements, indent);
            if (FalseStatements.Count == 1 && FalseStatements[0] is CCodeConditionStatement elseIf)
            {
                elseIf.Render(text, indent, $"{indent}else ");
            }
            else if (FalseStatements.Count > 0)
            {
                text.AppendLine($"{indent}else");
                CCodeFunction.RenderBody(text, FalseStatements, indent);
            }
        }
    }

    public class CCodeParameterDeclaration
    {
        public CCodeParameterDeclaration(CCodeTypeReference type, string name)
        {
            Type = type;
            Name = name;
        }

        public CCodeTypeReference Type { get; }

        public string Name { get; }
    }

    /// <summary>
    /// A C function: its prototype goes to the header, its definition to the source file.
    /// </summary>
    public class CCodeFunction
    {
        public CCodeFunction(CCodeTypeReference returnType, string name)
        {
            ReturnType = returnType;
            Name = name;
        }

        public CCodeTypeReference ReturnType { get; }

        public string Name { get; }

        public string Comment { get; set; }

        public List<CCodeParameterDeclaration> Parameters { get; } = new List<CCodeParameterDeclaration>();

        public List<CCodeStatement> Statements { get; } = new List<CCodeStatement>();

        public void RenderPrototype(StringBuilder text) => text.AppendLine(Signature() + ";");

        public void RenderDefinition(StringBuilder text)
        {
            if (Comment != null)
            {
                new CCodeCommentStatement(Comment).Render(text, string.Empty);
            }

            text.AppendLine(Signature());
            RenderBody(text, Statements, string.Empty);
            text.AppendLine();
        }

        internal static void RenderBody(StringBuilder text, IEnumerable<CCodeStatement> statements, string indent)
        {
            text.AppendLine(indent + "{");
            foreach (var statement in statements)
            {
                statement.Render(text, indent + "    ");
            }

            text.AppendLine(indent + "}");
        }

        private string Signature()
        {
            var parameters = Parameters.Count == 0 ? "void" : string.Join(", ", Parameters.Select(parameter => $"{parameter.Type.Render()} {parameter.Name}"));
            return $"{ReturnType.Render()} {Name}({parameters})";
        }
    }
}
