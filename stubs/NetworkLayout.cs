// Stands in for the host program's network and device libraries, which are not part of this plug-in.
namespace NetworkLayout
{
    /// <summary>
    /// A reader on the network.
    /// </summary>
    public class NetworkNode
    {
    }
}

namespace DeviceLayerInterface
{
    /// <summary>
    /// The properties of a device, handed to a feature when its view model is initialized.
    /// </summary>
    public interface IDeviceProperties
    {
    }
}
