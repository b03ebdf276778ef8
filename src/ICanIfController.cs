namespace torneTec.Veos.Common.Plugins.CanIfCodeGenerator
{
    /// <summary>
    /// Controller data used by the topology update. HandleId becomes the connector's ControllerId,
    /// and ChannelName names the bus.
    /// </summary>
    public interface ICanIfController
    {
        long HandleId { get; }

        string Identifier { get; }

        string ChannelName { get; }

        long ChannelSpeed { get; }
    }
}
