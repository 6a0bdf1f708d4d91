using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

/// <summary>
/// The abstract script class that was implemented for dwell time.
/// </summary>
abstract class DwellTimeScript : FeatureScript
{
    #region Constructor
    /// <summary>
    /// An argument-based constructor that provides its parent with the communication manager.
    /// </summary>
    /// <param name="commManager">The communication manager.</param>
    protected DwellTimeScript(ICommunicationManager commManager)
            : base(commManager, null)
    {
        // Setup the feature data members
        DataTable enabled = new DataTable(FeatureSet.DwellTime.Enabled);
        // The column names must match the ones the data handler indexes when it reads row 0.
        enabled.Columns.Add(FeatureSet.DwellTime.Enabled, typeof(bool));
        DataTable active = new DataTable(FeatureSet.DwellTime.Active);
        active.Columns.Add(FeatureSet.DwellTime.Active, typeof(bool));

        // The tables are keyed by Enabled and Active. Requests are queued under Values and Active,
        // so the Enabled data is reached through the Values name.
        FeatureData.Add(FeatureSet.DwellTime.Enabled, enabled);
        FeatureData.Add(FeatureSet.DwellTime.Active, active);
    }
    #endregion

    #region Feature Specific Methods
    /// <summary>
    /// A method that reads the value of the 'Dwell time values' from the specified node.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    internal void QueueEnabledRead(NetworkNode node)
    {
        // The table is cleared before the read is queued, so the response processor adds a single
        // fresh row and no stale value stays at row 0.
        FeatureData[FeatureSet.DwellTime.Enabled].Clear();
        // CompleteTask marks the read as the one that ends its task. The handler is then notified
        // under the Values name.
        QueueAction(delegate { this.ReadEnabledMemory(node); }, FeatureSet.DwellTime.Values, ReadWriteStatus.CompleteTask, node);
    }
    /// <summary>
    /// A method that writes the value of the 'Dwell time values' to the specified node.
    /// </summary>
    /// <param name="data">The new value.</param>
    /// <param name="node">The node to write to.</param>
    internal void QueueEnabledWrite(byte[] data, NetworkNode node)
    {
        // The Enabled table is not cleared before a write, unlike QueueActiveWrite, which clears
        // the Active table before writing.
        QueueAction(delegate { this.WriteEnabledMemory(data, node); }, FeatureSet.DwellTime.Values, ReadWriteStatus.WriteTask, node);
    }
    /// <summary>
    /// A method that reads the value of the 'Dwell time active state' from the specified node.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    internal void QueueActiveRead(NetworkNode node)
    {
        FeatureData[FeatureSet.DwellTime.Active].Clear();
        // The request is queued under Active, which is also the key that HandleFeatureDataReceived
        // checks.
        QueueAction(delegate { this.ReadActiveMemory(node); }, FeatureSet.DwellTime.Active, ReadWriteStatus.CompleteTask, node);
    }
    /// <summary>
    /// A method that writes the value of the 'Dwell time active state' to the specified node.
    /// </summary>
    /// <param name="data">The new state.</param>
    /// <param name="node">The node to write to.</param>
    internal void QueueActiveWrite(byte[] data, NetworkNode node)
    {
        FeatureData[FeatureSet.DwellTime.Active].Clear();
        QueueAction(delegate { this.WriteActiveMemory(data, node); }, FeatureSet.DwellTime.Active, ReadWriteStatus.WriteTask, node);
    }
    #endregion

    #region Channel Requests
    /// <summary>
    /// A method that performs the networking part for reading the value of the 'Dwell time values' from the specified node.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    protected abstract void ReadEnabledMemory(NetworkNode node);
    /// <summary>
    /// A method that performs the networking part for writing the value of the 'Dwell time values' to the specified node.
    /// </summary>
    /// <param name="data">The new value.</param>
    /// <param name="node">The node to write to.</param>
    protected abstract void WriteEnabledMemory(byte[] data, NetworkNode node);
    /// <summary>
    /// A method that performs the networking part for reading the value of the 'Dwell time active state' from the specified node.
    /// </summary>
    /// <param name="node">The node to read from.</param>
    protected abstract void ReadActiveMemory(NetworkNode node);
    /// <summary>
    /// A method that performs the networking part for writing the value of the 'Dwell time active state' to the specified node.
    /// </summary>
    /// <param name="data">The new state.</param>
    /// <param name="node">The node to write to.</param>
    protected abstract void WriteActiveMemory(byte[] data, NetworkNode node);
    #endregion
}
