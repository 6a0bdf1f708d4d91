using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Comm;
using FeatureGenerics.Comm.LLRP;
using NetworkLayout;
using Utility;
using Utility.Types;

/// <summary>
/// The communication layer concrete class for the dwell time feature.
/// </summary>
class DwellTimeCommunicationScript : DwellTimeScript
{
    #region Constants
    // Memory banks
    private const ushort VALUES_MB = 0x9000;
    /// <summary>
    /// Each setting lives in its own bank. Both settings use offset 0x04 within their own bank.
    /// </summary>
    private const ushort ACTIVE_MB = 0x9100;

    // Addresses
    private const byte ACTIVE_ADDR = 0x04;
    private const byte VALUES_ADDR = 0x04;

    // Script ids
    public const string SendDwellTimeDataScriptId = "SendDwellTimeData";
    #endregion

    #region Constructor
    /// <summary>
    /// An argument-based constructor that provides its parent with the communication manager.
    /// </summary>
    /// <param name="commManager">The communication manager.</param>
    public DwellTimeCommunicationScript(ICommunicationManager commManager)
            : base(commManager)
    {
    }
    #endregion

    /// <summary>
    /// A method to retrieve the used memory banks in this feature.
    /// </summary>
    /// <returns>A list of the memory banks.</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Every bank this feature reads or writes must be listed here.
        return new List<ushort>() { ACTIVE_MB, VALUES_MB };
    }

    #region Channel Requests
    /// <summary>
    /// A single byte is read at VALUES_ADDR and passed to ReadDeviceValuesProcessor.
    /// </summary>
    protected override void ReadEnabledMemory(NetworkNode node)
    {
        // Read the value
        ReadMemoryBank(VALUES_MB, VALUES_ADDR, sizeof(byte), ReadDeviceValuesProcessor, node);
    }
    /// <summary>
    /// Unlock, write and lock are issued in this order on the same bank. If the order changes, the
    /// write can reach a locked bank or the bank can be left unlocked.
    /// </summary>
    protected override void WriteEnabledMemory(byte[] data, NetworkNode node)
    {
        // Unlock..
        UnlockMemoryBank(VALUES_MB, node);

        // Write..
        WriteMemoryBank(VALUES_MB, VALUES_ADDR, data, node);

        // And lock..
        LockMemoryBank(VALUES_MB, node);
    }

    protected override void ReadActiveMemory(NetworkNode node)
    {
        // Read the value
        ReadMemoryBank(ACTIVE_MB, ACTIVE_ADDR, sizeof(byte), ReadDeviceActiveStateProcessor, node);
    }
    protected override void WriteActiveMemory(byte[] data, NetworkNode node)
    {
        // Unlock..
        UnlockMemoryBank(ACTIVE_MB, node);

        // Write..
        WriteMemoryBank(ACTIVE_MB, ACTIVE_ADDR, data, node);

        // And lock..
        LockMemoryBank(ACTIVE_MB, node);
    }
    #endregion

    #region Responses Processor
    private void ReadDeviceValuesProcessor(CommunicationMessage message)
    {
        // Only 0x01 counts as true. Every other byte, including 0x02 or 0xFF, reads as false. An
        // empty payload throws.
        bool state = message.Data[0] == 0x01;
        // The row is appended, not replaced. The data handler reads only row 0, which is why the
        // queue methods clear the table first.
        FeatureData[FeatureSet.DwellTime.Enabled].Rows.Add(state);
    }
    private void ReadDeviceActiveStateProcessor(CommunicationMessage message)
    {
        bool state = message.Data[0] == 0x01;
        FeatureData[FeatureSet.DwellTime.Active].Rows.Add(state);
    }
    #endregion
}
