// Stand-in for the host's topology model (torneTec.Veos.Common.Libraries.BuilderTypes.Topology): the
// simulation system's buses and a VPU's bus connectors, in collections keyed by name.
namespace torneTec.Veos.Common.Libraries.BuilderTypes.Topology
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    public enum BusTopologyProtocol
    {
        Can
    }

    public abstract class TopologyItem
    {
        public string Name { get; internal set; }

        public Guid Id { get; internal set; }

        public BusTopologyProtocol Protocol { get; internal set; }
    }

    public class TopologyItemCollection<T> : IEnumerable<T> where T : TopologyItem, new()
    {
        private readonly List<T> items = new List<T>();

        /// <summary>
        /// Gets the item with that name, or null.
        /// </summary>
        public T this[string name] => items.FirstOrDefault(item => item.Name == name);

        public T AddNewItem(string name, Guid id, BusTopologyProtocol protocol = BusTopologyProtocol.Can)
        {
            var item = new T { Name = name, Id = id, Protocol = protocol };
            items.Add(item);
            return item;
        }

        public bool Remove(T item) => items.Remove(item);

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class BusMessage : TopologyItem
    {
        public uint MessageIdentifier { get; set; }

        public uint MessageLength { get; set; }
    }

    public class Bus : TopologyItem
    {
        public uint BusSpeed { get; set; }

        public TopologyItemCollection<BusMessage> Messages { get; } = new TopologyItemCollection<BusMessage>();
    }

    public class TransmittedMessage : TopologyItem
    {
        public uint ProtocolDataUnitIdentifier { get; set; }

        public Guid ReferencedBusMessageIdentifier { get; set; }
    }

    /// <summary>
    /// References to bus messages; a message already referenced is not added again.
    /// </summary>
    public class MessageReferences : Collection<BusMessage>
    {
        protected override void InsertItem(int index, BusMessage item)
        {
            if (!Contains(item))
            {
                base.InsertItem(index, item);
            }
        }
    }

    public class BusConnector : TopologyItem
    {
        public Bus ConnectedBus { get; set; }

        public uint ControllerId { get; set; }

        public MessageReferences ReceivedMessages { get; } = new MessageReferences();

        public TopologyItemCollection<TransmittedMessage> TransmittedMessages { get; } = new TopologyItemCollection<TransmittedMessage>();
    }

    public interface ISimulationSystemTopology
    {
        TopologyItemCollection<Bus> Buses { get; }
    }

    public interface IVpuTopology
    {
        ISimulationSystemTopology Owner { get; }

        TopologyItemCollection<BusConnector> Connectors { get; }
    }

    public class SimulationSystemTopology : ISimulationSystemTopology
    {
        public TopologyItemCollection<Bus> Buses { get; } = new TopologyItemCollection<Bus>();
    }

    public class VpuTopology : IVpuTopology
    {
        public VpuTopology(ISimulationSystemTopology owner)
        {
            Owner = owner;
        }

        public ISimulationSystemTopology Owner { get; }

        public TopologyItemCollection<BusConnector> Connectors { get; } = new TopologyItemCollection<BusConnector>();
    }
}
