/*
 * Drives the CanIf code generator through the host's public steps over one XML ECU configuration,
 * parsed anew for each test so that edits stay local. Generator clears the shared MessageLog and
 * calls CreateModuleView before returning, so every other step runs after it and sees only its own
 * messages. Generate writes CanIf.h and CanIf.c through CodeFileFolder into a new temporary
 * folder, reads both back and deletes the folder. The invalid-configuration cases edit the parsed
 * XDocument by container name before the generator is built, and the test then checks the exact
 * message codes submitted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.Veos.Common.Libraries.BuilderCore.Messages;
using torneTec.Veos.Common.Libraries.BuilderCore.VariableDescription;
using torneTec.Veos.Common.Libraries.BuilderTypes.IO;
using torneTec.Veos.Common.Libraries.BuilderTypes.Topology;
using torneTec.Veos.Common.Libraries.BuilderTypes.VariableDescription;
using torneTec.Veos.Common.Libraries.VeosTypes;
using torneTec.Veos.Common.Plugins.CanIfCodeGenerator;
using Xunit;

// The host's message log is shared, so the tests run one after another (one class).
public class CanIfCodeGeneratorTests
{
    // Hrh10 and Hth10 are decoys that no PDU references.
    private const string Configuration = @"<EcuConfiguration>
  <Module Name='CanIf' DefinitionRef='/torneTec_Sim/CanIf'>
    <CanIfControllerConfig Name='Ctrl0'><CanIfCtrlId>0</CanIfCtrlId><CanIfCtrlConnectedChannelName>CAN_A</CanIfCtrlConnectedChannelName><CanIfCtrlTransferBaudRate>500000</CanIfCtrlTransferBaudRate></CanIfControllerConfig>
    <CanIfControllerConfig Name='Ctrl1'><CanIfCtrlId>1</CanIfCtrlId><CanIfCtrlConnectedChannelName>CAN_B</CanIfCtrlConnectedChannelName><CanIfCtrlTransferBaudRate>250000</CanIfCtrlTransferBaudRate></CanIfControllerConfig>
    <CanIfPrivateConfiguration Name='Private'><CanIfDlcCheck>true</CanIfDlcCheck></CanIfPrivateConfiguration>
    <CanIfInitConfiguration Name='Init'>
      <CanIfInitHohConfig Name='Hoh'>
        <CanIfHrhConfig Name='Hrh1'><CanIfCanControllerHrhIdRef>/CanIf/Ctrl0</CanIfCanControllerHrhIdRef></CanIfHrhConfig>
        <CanIfHrhConfig Name='Hrh10'><CanIfCanControllerHrhIdRef>/CanIf/Ctrl1</CanIfCanControllerHrhIdRef></CanIfHrhConfig>
        <CanIfHthConfig Name='Hth0'><CanIfCanControllerIdRef>/CanIf/Ctrl0</CanIfCanControllerIdRef></CanIfHthConfig>
        <CanIfHthConfig Name='Hth1'><CanIfCanControllerIdRef>/CanIf/Ctrl1</CanIfCanControllerIdRef></CanIfHthConfig>
        <CanIfHthConfig Name='Hth10'><CanIfCanControllerIdRef>/CanIf/Ctrl0</CanIfCanControllerIdRef></CanIfHthConfig>
      </CanIfInitHohConfig>
      <CanIfRxPduConfig Name='RxEngine'><CanIfCanRxPduId>0</CanIfCanRxPduId><CanIfCanRxPduCanId>256</CanIfCanRxPduCanId><CanIfCanRxPduDlc>8</CanIfCanRxPduDlc>
        <CanIfCanRxPduHrhRef>/CanIf/Init/Hoh/Hrh1</CanIfCanRxPduHrhRef><CanIfUserRxIndication>PduR_RxIndication</CanIfUserRxIndication><CanIfTargetPduName>PduR_Engine</CanIfTargetPduName><PduIdRef>/EcuC/Pdus/Engine</PduIdRef></CanIfRxPduConfig>
      <CanIfTxPduConfig Name='TxBrake'><CanIfCanTxPduId>0</CanIfCanTxPduId><CanIfCanTxPduIdCanId>768</CanIfCanTxPduIdCanId><CanIfCanTxPduIdDlc>8</CanIfCanTxPduIdDlc>
        <CanIfCanTxPduHthRef>/CanIf/Init/Hoh/Hth0</CanIfCanTxPduHthRef><CanIfCanTxPduHthRef>/CanIf/Init/Hoh/Hth1</CanIfCanTxPduHthRef>
        <CanIfUserTxConfirmation>PduR_TxConfirmation</CanIfUserTxConfirmation><CanIfTargetPduName>PduR_Brake</CanIfTargetPduName><PduIdRef>/EcuC/Pdus/Brake</PduIdRef></CanIfTxPduConfig>
      <CanIfTxPduConfig Name='TxLight'><CanIfCanTxPduId>1</CanIfCanTxPduId><CanIfCanTxPduIdCanId>1025</CanIfCanTxPduIdCanId><CanIfCanTxPduIdDlc>2</CanIfCanTxPduIdDlc>
        <CanIfCanTxPduHthRef>/CanIf/Init/Hoh/Hth1</CanIfCanTxPduHthRef><CanIfTargetPduName>PduR_Light</CanIfTargetPduName><PduIdRef>/EcuC/Pdus/Light</PduIdRef></CanIfTxPduConfig>
    </CanIfInitConfiguration>
  </Module>
  <Module Name='EcuC' DefinitionRef='/torneTec_Sim/EcuC'>
    <PduCollection Name='Pdus'><Pdu Name='Engine'><PduLength>64</PduLength></Pdu><Pdu Name='Brake'><PduLength>64</PduLength></Pdu><Pdu Name='Light'><PduLength>16</PduLength></Pdu></PduCollection>
  </Module>
</EcuConfiguration>";

    [Fact]
    public void ModuleView_HoldsControllersAndPdusWithLengthsAndControllersReferencedByExactName()
    {
        // CreateModuleView has already run inside Generator, so ModuleView holds the finished
        // view.
        var moduleView = Generator(Config()).ModuleView;

        Assert.Equal(new[] { "Ctrl0:0:CAN_A:500000", "Ctrl1:1:CAN_B:250000" }, moduleView.Controllers.Select(c => $"{c.Identifier}:{c.HandleId}:{c.ChannelName}:{c.ChannelSpeed}"));
        // RxEngine must list only Ctrl0: its reference ends in Hrh1, and matching by prefix would
        // also reach Hrh10 on Ctrl1. TxBrake lists Ctrl0 and Ctrl1 through Hth0 and Hth1. The
        // expected global identifier Engine is the last segment of PduIdRef /EcuC/Pdus/Engine. The
        // expected length is the EcuC PduLength (TxLight: 16), not the CanIf DLC (2).
        Assert.Equal(
            new[] { "RxEngine Receive Engine 256 64 Ctrl0", "TxBrake Transmit Brake 768 64 Ctrl0,Ctrl1", "TxLight Transmit Light 1025 16 Ctrl1" },
            moduleView.Pdus.Select(p => $"{p.Identifier} {p.Direction} {p.GlobalIdentifier} {p.CanId} {p.Length} {string.Join(",", p.Controllers.Select(c => c.Identifier))}"));
    }

    [Fact]
    public void Validate_ValidConfiguration_SubmitsNoMessage()
    {
        Assert.True(Generator(Config()).Validate());
        // A valid configuration submits no warnings either.
        Assert.Empty(MessageLog.Messages);
    }

    [Fact]
    public void StartCodeGeneration_WritesHeaderAndSourceWithDefinesVariablesAndFunctions()
    {
        var (header, source) = Generate(Config());

        // Handle ids come from CanIfCanRxPduId and CanIfCanTxPduId, so receive and transmit
        // numbering each start at 0, and RxEngine and TxBrake both get 0.
        Assert.Contains("#define RxEngine ((uint16)0)\n#define TxBrake ((uint16)0)\n#define TxLight ((uint16)1)", header);
        Assert.Contains("#define Engine ((uint32)256)", header);
        Assert.Contains("#define Ctrl1 ((uint8)1)", header);
        // The angle-bracket placeholders are expected to pass into the output literally.
        Assert.Contains("extern uint8 <fi_controller>Ctrl0;", header);
        Assert.Contains("extern uint8 <fi_message>Brake;", header);
        Assert.Contains("Std_ReturnType Transmit(uint16 TxPduId, PduInfoType* InfoPtr);", header);
        Assert.Contains("void RxIndication(uint16 Hrh, uint32 CanId, uint8 Dlc, uint8* SduPtr);", header);

        Assert.StartsWith("#include \"CanIf.h\"", source);
        Assert.Contains("uint8 <fi_delay>Brake = 0;", source);
        // Only TxBrake, which goes out on two controllers, gets a semaphore; TxLight has a single
        // controller.
        Assert.Contains("uint8 TxBrake<semaphore> = 0;", source);
        Assert.DoesNotContain("TxLight<semaphore>", source);
        // A frame passes only if its message matches one of the PDU switches set ON and its
        // controller matches one of the controller switches set ON.
        Assert.Contains("if (((((<mess_id> == Engine) && (<fi_message>Engine == ON)) || ((<mess_id> == Brake) && (<fi_message>Brake == ON))) || ((<mess_id> == Light) && (<fi_message>Light == ON))) && (((<controller_id> == Ctrl0) && (<fi_controller>Ctrl0 == ON)) || ((<controller_id> == Ctrl1) && (<fi_controller>Ctrl1 == ON))))", source);
        // For TxBrake the semaphore is set first, and then one BusTransmit follows per controller,
        // each guarded by its own FAILURE_INJECTION result.
        Assert.Contains("TxBrake<semaphore> = 1;\n        if (FAILURE_INJECTION(Brake, Ctrl0) == 0xFF)\n        {\n            BusTransmit(Ctrl0, Brake, 1, InfoPtr-><sdu_dlc>, InfoPtr-><sdu_ptr>, <fi_delay>Brake, <fi_jitter>Brake);", source);
        Assert.Contains("BusTransmit(Ctrl1, Brake, 1,", source);
        // A single-controller PDU is handed straight to CAN_Write instead.
        Assert.Contains("return CAN_Write(Light, InfoPtr);", source);
        Assert.Contains("if (FAILURE_INJECTION(Engine, Ctrl0) != 0xFF)", source);
        // 8 is the CanIfCanRxPduDlc of RxEngine.
        Assert.Contains("if (Dlc < 8)", source);
        Assert.Contains("PduR_RxIndication(PduR_Engine, &<pdu_info>);", source);
        // TxLight has no CanIfUserTxConfirmation, so its branch keeps only the banner comment.
        Assert.Contains("/* ******** Prepare TxConfirmation, MessageId: TxBrake *********** */\n        PduR_TxConfirmation(PduR_Brake);\n    }\n    else if (TxPduId == TxLight)\n    {\n        /* ******** Prepare TxConfirmation, MessageId: TxLight *********** */\n    }", source);
        // Any TxPduId not matched falls through to ShowMessage and returns 0.
        Assert.Contains("/* ERROR: PDU UNKNOWN! */\n        ShowMessage(<mod_number>, <<2>>, TxPduId);\n        return 0;", source);
    }

    [Fact]
    public void StartCodeGeneration_WithoutDlcCheck_LeavesOutOnlyTheDlcCheck()
    {
        var config = Config();
        var withCheck = Generate(config).Source;
        // This flips CanIfDlcCheck in the same document, and the second Generate builds a new
        // generator over it.
        Container(config, "Private").Element("CanIfDlcCheck").Value = "false";

        var withoutCheck = Generate(config).Source;

        Assert.Contains("DLC_CHECK", withCheck);
        // The pattern removes each line that opens with optional spaces and the Util_CAN_DLC_Check
        // comment, plus the six lines after it. The source must therefore differ only by that
        // seven-line block, and every other byte must stay equal.
        Assert.Equal(Regex.Replace(withCheck, @" */\* Util_CAN_DLC_Check[^\n]*\n(?:[^\n]*\n){6}", string.Empty), withoutCheck);
    }

    [Fact]
    public void GetAccessibleVariables_OffersPduAndControllerSwitchesAndScaledDelayAndJitter()
    {
        var generator = Generator(Config());
        // Generation must succeed first, because the base ignores GetAccessibleVariables until it
        // has.
        Generate(generator);
        var root = new VariableDescriptorGroup(null, "Root");

        generator.GetAccessibleVariables(root);

        // ToDictionary throws on a repeated readable name, so names must be unique across all
        // groups.
        var variables = Flatten(root).ToDictionary(v => v.Variable.ReadableName);
        // Each PDU gets a Transceive switch. RxEngine and TxLight also get Delay and Jitter, but
        // TxBrake, sent on two controllers, gets neither. One Connect switch per controller
        // follows.
        Assert.Equal(
            new[] { "Transceive_Can_RxEngine", "RxEngine_Can_Delay", "RxEngine_Can_Jitter", "Transceive_Can_TxBrake", "Transceive_Can_TxLight", "TxLight_Can_Delay", "TxLight_Can_Jitter", "Connect_Can_Ctrl0", "Connect_Can_Ctrl1" },
            variables.Keys);
        var transceive = variables["Transceive_Can_RxEngine"];
        Assert.Equal("CanInterface/Veos_Can_FIU/Messages/RxEngine", transceive.Path);
        Assert.Equal("<fi_message>Engine", transceive.Variable.VariableName);
        Assert.Equal(VariableWriteAccess.ReadWrite, transceive.Variable.WriteAccess);
        var symbols = Assert.IsType<SymbolBaseScaling>(transceive.Variable.Scaling);
        Assert.Equal(new Dictionary<string, long> { ["ENABLE"] = 1, ["DISABLE"] = 0 }, symbols.Symbols);
        Assert.Equal("UNKNOWN", symbols.DefaultValueName);
        // The delay factor is one over the PDU's channel baud rate. RxEngine on CAN_A at 500000
        // gives 2e-6; TxLight on CAN_B at 250000 gives 4e-6.
        Assert.Equal(1 / 500000.0, Assert.IsType<LinearScaling>(variables["RxEngine_Can_Delay"].Variable.Scaling).Factor);
        Assert.Equal(1 / 250000.0, Assert.IsType<LinearScaling>(variables["TxLight_Can_Jitter"].Variable.Scaling).Factor);
        Assert.Equal("CanInterface/Veos_Can_FIU/Controllers/Ctrl1", variables["Connect_Can_Ctrl1"].Path);
        // Message and controller switches share one scaling instance.
        Assert.Same(symbols, variables["Connect_Can_Ctrl1"].Variable.Scaling);
    }

    [Fact]
    public void UpdateVpuTopology_AddsBusesConnectorsAndMessages()
    {
        var generator = Generator(Config());
        var vpu = new VpuTopology(new SimulationSystemTopology());

        Assert.True(generator.UpdateVpuTopology(vpu));

        // Buses are named by channel, and each carries the messages of the PDUs whose controllers
        // sit on it. Brake, on both controllers, appears on both buses with CanId 768 and length
        // 64.
        Assert.Equal(new[] { "CAN_A 500000: Engine 256/64, Brake 768/64", "CAN_B 250000: Brake 768/64, Light 1025/16" },
            vpu.Owner.Buses.Select(b => $"{b.Name} {b.BusSpeed}: {string.Join(", ", b.Messages.Select(m => $"{m.Name} {m.MessageIdentifier}/{m.MessageLength}"))}"));
        // Ctrl1 receives nothing because Hrh10, its only HRH, is referenced by no PDU. Its
        // transmitted entries carry the CAN transmit PDU ids, 0 and 1.
        Assert.Equal(new[] { "Ctrl0 0 CAN_A rx Engine tx Brake 0", "Ctrl1 1 CAN_B rx  tx Brake 0,Light 1" },
            vpu.Connectors.Select(c => $"{c.Name} {c.ControllerId} {c.ConnectedBus.Name} rx {string.Join(",", c.ReceivedMessages.Select(m => m.Name))} tx {string.Join(",", c.TransmittedMessages.Select(m => $"{m.Name} {m.ProtocolDataUnitIdentifier}"))}"));
        var busB = vpu.Owner.Buses["CAN_B"];
        // Each transmitted entry references the message of its own connector's bus, so Ctrl1's
        // Brake points at CAN_B's Brake, not CAN_A's.
        Assert.Equal(new[] { busB.Messages["Brake"].Id, busB.Messages["Light"].Id }, vpu.Connectors["Ctrl1"].TransmittedMessages.Select(m => m.ReferencedBusMessageIdentifier));
        // Received messages are the bus message objects themselves, not copies.
        Assert.Same(vpu.Owner.Buses["CAN_A"].Messages["Engine"], vpu.Connectors["Ctrl0"].ReceivedMessages.Single());
    }

    [Fact]
    public void UpdateVpuTopology_RemovesConnectorOfNoControllerAndAddsNothingTwice()
    {
        var generator = Generator(Config());
        var vpu = new VpuTopology(new SimulationSystemTopology());
        // This connector matches no configured controller and is expected to be removed.
        vpu.Connectors.AddNewItem("OldCtrl", Guid.NewGuid(), BusTopologyProtocol.Can);

        generator.UpdateVpuTopology(vpu);
        generator.UpdateVpuTopology(vpu);

        Assert.Equal(new[] { "Ctrl0", "Ctrl1" }, vpu.Connectors.Select(c => c.Name));
        // After two updates each bus still holds two messages, and Ctrl0 and Ctrl1 transmit one
        // and two, so the second call added no duplicates.
        Assert.Equal(new[] { 2, 2 }, vpu.Owner.Buses.Select(b => b.Messages.Count()));
        Assert.Equal(new[] { 1, 2 }, vpu.Connectors.Select(c => c.TransmittedMessages.Count()));
        Assert.Single(vpu.Connectors["Ctrl0"].ReceivedMessages);
    }

    [Theory]
    [InlineData("no EcuC entry", 8)]
    [InlineData("two HOH references to one controller", 10)]
    [InlineData("no channel name", 1)]
    [InlineData("no controller name", 2)]
    [InlineData("CanIfCtrlId unset", 3)]
    [InlineData("zero bus speed", 4)]
    [InlineData("two controllers with one id", 9)]
    public void Validate_InvalidConfiguration_SubmitsItsErrorAndFails(string fault, int messageCode)
    {
        var config = Config();
        switch (fault)
        {
            case "no EcuC entry":
                // Removing the Pdu named Light leaves TxLight's PduIdRef with nothing to resolve
                // to.
                Container(config, "Light").Remove();
                break;
            case "two HOH references to one controller":
                // Hth0 and Hth10 both belong to Ctrl0, so TxBrake now reaches Ctrl0 twice.
                Container(config, "TxBrake").Add(new XElement("CanIfCanTxPduHthRef", "/CanIf/Init/Hoh/Hth10"));
                break;
            case "no channel name":
                Container(config, "Ctrl0").Element("CanIfCtrlConnectedChannelName").Remove();
                break;
            case "no controller name":
                Container(config, "Ctrl1").SetAttributeValue("Name", string.Empty);
                // Repointing Hth1 at the nameless controller's path keeps the reference
                // resolvable, so the missing name is the only error.
                Container(config, "Hth1").Element("CanIfCanControllerIdRef").Value = "/CanIf/";
                break;
            case "CanIfCtrlId unset":
                // The proxy answers a missing parameter with its type's default, which is null for
                // a nullable type.
                Container(config, "Ctrl0").Element("CanIfCtrlId").Remove();
                break;
            case "zero bus speed":
                Container(config, "Ctrl1").Element("CanIfCtrlTransferBaudRate").Value = "0";
                break;
            case "two controllers with one id":
                // The copy keeps CanIfCtrlId 0 and channel CAN_A under the new name Ctrl2, so it
                // clashes with Ctrl0 only by id.
                var copy = new XElement(Container(config, "Ctrl0"));
                copy.SetAttributeValue("Name", "Ctrl2");
                Container(config, "Ctrl1").AddAfterSelf(copy);
                break;
        }

        Assert.False(Generator(config).Validate());
        // Each fault must submit exactly one message and no errors that follow from it.
        var message = Assert.Single(MessageLog.Messages);
        Assert.Equal((Severity.Error, messageCode), (message.Severity, message.MessageCode));
    }

    [Fact]
    public void Validate_NoControllersAndNoPdus_WarnsAndStaysValid()
    {
        var config = Config();
        // This removes both controllers and the private configuration, leaving only the init
        // container.
        config.Root.Element("Module").Elements().Where(e => e.Name != "CanIfInitConfiguration").Remove();
        // Emptying the init container leaves no HOHs and no PDUs.
        config.Root.Element("Module").Element("CanIfInitConfiguration").RemoveNodes();

        Assert.True(Generator(config).Validate());
        // Two warnings, in this order, while Validate still returns true.
        Assert.Equal(new[] { (Severity.Warning, 5), (Severity.Warning, 6) }, MessageLog.Messages.Select(m => (m.Severity, m.MessageCode)));
    }

    [Fact]
    public void MissingEcuCModule_GivesNoModuleViewAndFailsValidationAndTopologyUpdate()
    {
        var config = Config();
        // The last Module is EcuC, which the generator needs for PDU lengths.
        config.Root.Elements("Module").Last().Remove();
        var generator = Generator(config);

        Assert.Null(generator.ModuleView);
        Assert.False(generator.Validate());
        Assert.False(generator.UpdateVpuTopology(new VpuTopology(new SimulationSystemTopology())));
    }

    private static XDocument Config() => XDocument.Parse(Configuration);

    /// <summary>
    /// The lookup uses Single over the whole document, so every Name used here must be unique.
    /// </summary>
    private static XElement Container(XDocument config, string name) => config.Descendants().Single(e => (string)e.Attribute("Name") == name);

    private static CanIfCodeGenerator Generator(XDocument config)
    {
        // The clear must come before CreateModuleView so that messages it submits are kept for the
        // test.
        MessageLog.Messages.Clear();
        var generator = new CanIfCodeGenerator { Configuration = new EcuConfiguration(config) };
        generator.CreateModuleView();
        return generator;
    }

    private static (string Header, string Source) Generate(XDocument config) => Generate(Generator(config));

    private static (string Header, string Source) Generate(CanIfCodeGenerator generator)
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        // Generation must report success, or the files below would not be there to read.
        Assert.True(generator.StartCodeGeneration(new CodeFileFolder(folder)));
        var files = (File.ReadAllText(Path.Combine(folder, "CanIf.h")), File.ReadAllText(Path.Combine(folder, "CanIf.c")));
        Directory.Delete(folder, true);
        return files;
    }

    /// <summary>
    /// Walks depth-first, listing a group's own variables before its subgroups', each paired with
    /// the path of the group that holds it. The expected key order in the accessible-variables test
    /// relies on this walk.
    /// </summary>
    private static IEnumerable<(string Path, IVariableDescriptor Variable)> Flatten(IVariableDescriptorGroup group) =>
        group.Variables.Select(variable => (group.Path, variable)).Concat(group.Groups.SelectMany(Flatten));
}
