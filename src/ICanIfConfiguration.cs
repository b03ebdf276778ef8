/*
 * Read-only view the generator consumes. PDUs and controllers drive variable publishing and
 * topology, and FailureInjectionEnabled gates the publishing.
 */
namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    using System.Collections.Generic;

    public interface ICanIfConfiguration
    {
        IList<ICanIfPdu> Pdus { get; }

        bool DataLengthCheck { get; }

        bool FailureInjectionEnabled { get; }

        List<ICanIfController> Controllers { get; }
    }
}
