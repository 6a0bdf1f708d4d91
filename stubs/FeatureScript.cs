// Stands in for the host program's feature library, which is not part of this plug-in.
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility.Types;

namespace FeatureGenerics.Scripts
{
    /// <summary>
    /// The base of a feature's communication script: runs the feature's requests on the channel and
    /// tells the data handler when the data of a task has arrived.
    /// </summary>
    public abstract class FeatureScript
    {
        private readonly ICommunicationManager commManager;

        protected FeatureScript(ICommunicationManager commManager, object specialParametersObject)
        {
            this.commManager = commManager;
        }

        /// <summary>
        /// The feature's data tables, by name.
        /// </summary>
        public Dictionary<string, DataTable> FeatureData { get; } = new Dictionary<string, DataTable>();

        /// <summary>
        /// Raised with the task's name when the data of a completed task has arrived.
        /// </summary>
        public event Action<string> FeatureDataReceived;

        public DataTable GetData(string name)
        {
            return FeatureData[name];
        }

        public abstract List<ushort> UsedMemoryBanks();

        protected void QueueAction(Action action, string name, ReadWriteStatus status, NetworkNode node)
        {
            action();
            if (status == ReadWriteStatus.CompleteTask)
            {
                FeatureDataReceived?.Invoke(name);
            }
        }

        protected void ReadMemoryBank(ushort memoryBank, ushort address, int length, Action<CommunicationMessage> callback, NetworkNode node)
        {
            callback(new CommunicationMessage { Data = commManager.ReadMemory(node, memoryBank, address, length) });
        }

        protected void WriteMemoryBank(ushort memoryBank, ushort address, byte[] data, NetworkNode node)
        {
            commManager.WriteMemory(node, memoryBank, address, data);
        }

        protected void LockMemoryBank(ushort memoryBank, NetworkNode node)
        {
            commManager.LockMemoryBank(node, memoryBank);
        }

        protected void UnlockMemoryBank(ushort memoryBank, NetworkNode node)
        {
            commManager.UnlockMemoryBank(node, memoryBank);
        }
    }
}
