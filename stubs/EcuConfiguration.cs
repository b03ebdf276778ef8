// Stand-in for the host's ECU configuration library (torneTec.CmnEcuConfigBaseServices): the
// configuration handed to a code generator, read from an XML file. A container is an element with a
// Name attribute, a parameter an element whose text is its value; the configuration interfaces are
// served by DispatchProxy objects over those elements.
namespace torneTec.CmnEcuConfigBaseServices
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;

    public interface IModuleContainer
    {
        string GetName();
    }

    public interface IModule : IModuleContainer
    {
    }

    public interface IParameters<T> : IEnumerable<T>
    {
    }

    public interface IContainers<T> : IEnumerable<T> where T : IModuleContainer
    {
        T this[int index] { get; }

        T GetContainerByName(string name);
    }

    [AttributeUsage(AttributeTargets.Interface)]
    public class DefinitionRefAttribute : Attribute
    {
        public DefinitionRefAttribute(string definitionRef)
        {
            DefinitionRef = definitionRef;
        }

        public string DefinitionRef { get; }
    }

    [AttributeUsage(AttributeTargets.Interface)]
    public class RefinedDefinitionRefAttribute : Attribute
    {
        public RefinedDefinitionRefAttribute(string definitionRef)
        {
        }
    }

    /// <summary>
    /// The ECU configuration: the Module elements under the EcuConfiguration root.
    /// </summary>
    public class EcuConfiguration
    {
        private readonly XDocument document;

        public EcuConfiguration(XDocument document)
        {
            this.document = document;
        }

        public static EcuConfiguration Load(string path)
        {
            return new EcuConfiguration(XDocument.Load(path));
        }

        /// <summary>
        /// Gets the module whose DefinitionRef attribute is <paramref name="definitionRef"/>; a
        /// missing one throws when <paramref name="required"/> is set, else gives null.
        /// </summary>
        public T GetModuleConfigurationByDefinitionReference<T>(string definitionRef, bool required) where T : class, IModule
        {
            var module = document.Root.Elements("Module").FirstOrDefault(m => (string)m.Attribute("DefinitionRef") == definitionRef);
            if (module == null && required)
            {
                throw new KeyNotFoundException($"No module with definition reference {definitionRef}.");
            }

            return module == null ? null : (T)ContainerProxy.Create(typeof(T), module);
        }
    }

    /// <summary>
    /// Serves a configuration interface from one container element.
    /// </summary>
    public class ContainerProxy : DispatchProxy
    {
        private XElement element;

        internal static object Create(Type type, XElement element)
        {
            var proxy = DispatchProxy.Create(type, typeof(ContainerProxy));
            ((ContainerProxy)proxy).element = element;
            return proxy;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            if (method.Name == nameof(IModuleContainer.GetName))
            {
                return (string)element.Attribute("Name");
            }

            if (!method.Name.StartsWith("get_", StringComparison.Ordinal))
            {
                throw new NotSupportedException(method.Name);
            }

            var type = method.ReturnType;
            var children = element.Elements(method.Name.Substring(4)).ToList();
            var definition = type.IsGenericType ? type.GetGenericTypeDefinition() : null;
            if (definition == typeof(IContainers<>) || definition == typeof(IParameters<>))
            {
                var itemType = type.GetGenericArguments()[0];
                var isContainer = typeof(IModuleContainer).IsAssignableFrom(itemType);
                var items = children.Select(child => isContainer ? Create(itemType, child) : Parse(itemType, child.Value.Trim()));
                return Activator.CreateInstance((isContainer ? typeof(ContainerList<>) : typeof(ParameterList<>)).MakeGenericType(itemType), items);
            }

            if (typeof(IModuleContainer).IsAssignableFrom(type))
            {
                return children.Count == 0 ? null : Create(type, children[0]);
            }

            if (children.Count == 0)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }

            return Parse(type, children[0].Value.Trim());
        }

        private static object Parse(Type type, string text)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }

    internal class ParameterList<T> : List<T>, IParameters<T>
    {
        public ParameterList(IEnumerable<object> items) : base(items.Cast<T>())
        {
        }
    }

    internal class ContainerList<T> : List<T>, IContainers<T> where T : IModuleContainer
    {
        public ContainerList(IEnumerable<object> items) : base(items.Cast<T>())
        {
        }

        public T GetContainerByName(string name) => this.FirstOrDefault(item => item.GetName() == name);
    }
}
