// Stands in for the readers on the network: keeps each node's memory banks in this process.
using System;
using System.Collections.Generic;
using CommLayer;
using NetworkLayout;

namespace FeatureGenerics.Comm.LLRP
{
    /// <summary>
    /// A channel to readers whose memory lives here. A byte never written reads as zero; banks start
    /// locked, and a write to a locked bank is refused.
    /// </summary>
    public class ReaderStandIn : ICommunicationManager
    {
        private readonly Dictionary<(NetworkNode, ushort, int), byte> memory = new Dictionary<(NetworkNode, ushort, int), byte>();
        private readonly HashSet<(NetworkNode, ushort)> unlocked = new HashSet<(NetworkNode, ushort)>();

        public byte[] ReadMemory(NetworkNode node, ushort memoryBank, ushort address, int length)
        {
            byte[] data = new byte[length];
            for (int i = 0; i < length; i++)
            {
                memory.TryGetValue((node, memoryBank, address + i), out data[i]);
            }
            return data;
        }

        public void WriteMemory(NetworkNode node, ushort memoryBank, ushort address, byte[] data)
        {
            if (!unlocked.Contains((node, memoryBank)))
            {
                throw new InvalidOperationException($"Memory bank 0x{memoryBank:X4} is locked.");
            }
            for (int i = 0; i < data.Length; i++)
            {
                memory[(node, memoryBank, address + i)] = data[i];
            }
        }

        public void LockMemoryBank(NetworkNode node, ushort memoryBank)
        {
            unlocked.Remove((node, memoryBank));
        }

        public void UnlockMemoryBank(NetworkNode node, ushort memoryBank)
        {
            unlocked.Add((node, memoryBank));
        }
    }
}
