// Stands in for the host program's communication libraries, which are not part of this plug-in.
using NetworkLayout;

namespace CommLayer
{
    /// <summary>
    /// The channel to the readers on the network.
    /// </summary>
    public interface ICommunicationManager
    {
        byte[] ReadMemory(NetworkNode node, ushort memoryBank, ushort address, int length);
        void WriteMemory(NetworkNode node, ushort memoryBank, ushort address, byte[] data);
        void LockMemoryBank(NetworkNode node, ushort memoryBank);
        void UnlockMemoryBank(NetworkNode node, ushort memoryBank);
    }
}

namespace CommLayerInterface
{
    /// <summary>
    /// Tells whether a queued action writes, or completes a task whose data the data handler awaits.
    /// </summary>
    public enum ReadWriteStatus
    {
        WriteTask,
        CompleteTask
    }
}
