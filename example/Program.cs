// Plays the simulation host's part: reads the ECU configuration, hands it to the CanIf code generator
// and runs the generator's steps in the host's order, printing what each gives.
using System;
using System.IO;
using System.Linq;
using System.Xml;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.Veos.Common.Libraries.BuilderCore.Messages;
using torneTec.Veos.Common.Libraries.BuilderCore.VariableDescription;
using torneTec.Veos.Common.Libraries.BuilderTypes.IO;
using torneTec.Veos.Common.Libraries.BuilderTypes.Topology;
using torneTec.Veos.Common.Libraries.BuilderTypes.VariableDescription;
using torneTec.Veos.Common.Plugins.CanIfCodeGenerator;

const string Usage = "usage: dotnet run --project example -- <configuration.xml> <output folder>";
// Fewer than two arguments end the run with exit code 2, the same code used when the configuration
// cannot be read.
if (args.Length < 2)
{
    Console.Error.WriteLine(Usage);
    return 2;
}

EcuConfiguration configuration;
try
{
    configuration = EcuConfiguration.Load(args[0]);
}
catch (Exception exception) when (exception is IOException || exception is XmlException || exception is UnauthorizedAccessException)
{
    // Only I/O, XML and access errors are caught here and reported with the usage text; any other
    // exception from Load is not caught.
    Console.Error.WriteLine($"{Usage}\n{exception.Message}");
    return 2;
}

// The generator gets its configuration before any step runs. The steps below run in the numbered
// order, and each prints what it returns.
var generator = new CanIfCodeGenerator { Configuration = configuration };

Console.WriteLine("1. Module view");
var moduleView = generator.CreateModuleView();
// CreateModuleView may give null. The fallback to an empty sequence keeps the listing going, and a
// null view ends the run after step 2.
foreach (var controller in moduleView?.Controllers ?? Enumerable.Empty<ICanIfController>())
{
    Console.WriteLine($"   controller {controller.Identifier}: id {controller.HandleId}, channel {controller.ChannelName}, {controller.ChannelSpeed} bit/s");
}

foreach (var pdu in moduleView?.Pdus ?? Enumerable.Empty<ICanIfPdu>())
{
    Console.WriteLine($"   {pdu.Direction} PDU {pdu.Identifier} ({pdu.GlobalIdentifier}): handle {pdu.HandleId}, CAN id {pdu.CanId}, DLC {pdu.Dlc}, length {pdu.Length}, controllers {string.Join(", ", pdu.Controllers.Select(c => c.Identifier))}");
}

Console.WriteLine("2. Validation");
var valid = generator.Validate();
// Prints every entry that MessageLog.Messages holds once Validate has run.
foreach (var message in MessageLog.Messages)
{
    Console.WriteLine($"   {message}");
}

Console.WriteLine(valid ? "   the configuration is valid" : "   the configuration is invalid");
// Exit code 1 means validation failed or no module view was built; code generation and all later
// steps are then skipped.
if (!valid || moduleView == null)
{
    return 1;
}

Console.WriteLine("3. Code generation");
// Files are written under the second argument, and FilePaths is listed only after
// StartCodeGeneration returns.
var codeFiles = new CodeFileFolder(args[1]);
generator.StartCodeGeneration(codeFiles);
codeFiles.FilePaths.ForEach(path => Console.WriteLine($"   wrote {path}"));

Console.WriteLine("4. Accessible variables");
// A root group with no parent is filled by the generator and then printed depth first.
var variables = new VariableDescriptorGroup(null, "Variables");
generator.GetAccessibleVariables(variables);
PrintVariables(variables);

Console.WriteLine("5. VPU topology");
// The VPU topology is built on a new system topology. The buses listed below are read through
// vpu.Owner after UpdateVpuTopology has run.
var vpu = new VpuTopology(new SimulationSystemTopology());
Console.WriteLine(generator.UpdateVpuTopology(vpu) ? "   updated" : "   not updated");
foreach (var bus in vpu.Owner.Buses)
{
    Console.WriteLine($"   bus {bus.Name}: {bus.BusSpeed} bit/s");
    foreach (var message in bus.Messages)
    {
        Console.WriteLine($"      message {message.Name}: identifier {message.MessageIdentifier}, length {message.MessageLength}");
    }
}

foreach (var connector in vpu.Connectors)
{
    Console.WriteLine($"   connector {connector.Name}: bus {connector.ConnectedBus?.Name}, controller id {connector.ControllerId}");
    Console.WriteLine($"      receives {string.Join(", ", connector.ReceivedMessages.Select(message => message.Name))}");
    // Each transmitted message is matched to the bus message whose Id equals its
    // ReferencedBusMessageIdentifier. When nothing matches, the bus message name prints as empty.
    var transmitted = connector.TransmittedMessages.Select(message => $"{message.Name} (PDU {message.ProtocolDataUnitIdentifier}, bus message {connector.ConnectedBus.Messages.FirstOrDefault(m => m.Id == message.ReferencedBusMessageIdentifier)?.Name})");
    Console.WriteLine($"      transmits {string.Join(", ", transmitted)}");
}

// Exit code 0 is reached only after all five steps have run.
return 0;

// Prints a group's own variables first and then recurses into each subgroup, so the output is
// depth first.
static void PrintVariables(IVariableDescriptorGroup group)
{
    foreach (var variable in group.Variables)
    {
        // Symbol scaling prints its key=value pairs and the default name, and linear scaling
        // prints its factor. Any other scaling, including null, matches the discard and prints "no
        // scaling".
        var scaling = variable.Scaling switch
        {
            SymbolBaseScaling symbols => $"symbols {string.Join(", ", symbols.Symbols.Select(symbol => $"{symbol.Key}={symbol.Value}"))}, otherwise {symbols.DefaultValueName}",
            LinearScaling linear => $"factor {linear.Factor}",
            _ => "no scaling"
        };
        Console.WriteLine($"   {group.Path}: {variable.ReadableName} ({variable.VariableName}), {variable.WriteAccess}, {scaling}");
    }

    group.Groups.ForEach(PrintVariables);
}
