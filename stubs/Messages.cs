// Stand-in for the host's builder messages (torneTec.Veos.Common.Libraries.BuilderCore.Messages,
// BuilderTypes.Messages and VeosTypes): a submitted message is recorded in MessageLog, which stands
// for the host's message window.
namespace torneTec.Veos.Common.Libraries.VeosTypes
{
    public enum Severity
    {
        Warning,
        Error
    }

    public enum DialogFormat
    {
        Error
    }
}

namespace torneTec.Veos.Common.Libraries.BuilderTypes.Messages
{
    public interface IBuilderMessage
    {
        int MessageCode { get; }

        void Submit();
    }
}

namespace torneTec.Veos.Common.Libraries.BuilderCore.Messages
{
    using System.Collections.Generic;
    using torneTec.Veos.Common.Libraries.BuilderTypes.Messages;
    using torneTec.Veos.Common.Libraries.VeosTypes;

    public class RawBuilderMessage : IBuilderMessage
    {
        public RawBuilderMessage(Severity severity)
        {
            Severity = severity;
        }

        public Severity Severity { get; }

        public string ModuleName { get; set; }

        public int MainModuleNumber { get; set; }

        public int SubModuleNumber { get; set; }

        public int MessageCode { get; set; }

        public DialogFormat DialogFormat { get; set; }

        public List<object> Parameters { get; } = new List<object>();

        public void AddParameter(object parameter) => Parameters.Add(parameter);

        public void Submit() => MessageLog.Messages.Add(this);

        public override string ToString() =>
            $"{Severity} {ModuleName} {MainModuleNumber}/{SubModuleNumber} code {MessageCode}: {string.Join(", ", Parameters)}";
    }

    /// <summary>
    /// The messages submitted so far, in order.
    /// </summary>
    public static class MessageLog
    {
        public static List<RawBuilderMessage> Messages { get; } = new List<RawBuilderMessage>();
    }
}
