using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureDwellTime;
using FeatureGenerics;
using FeatureGenerics.Comm;
using FeatureGenerics.Comm.LLRP;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

/// <summary>
/// The data handler for the dwell time feature.
/// </summary>
class DwellTimeDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Constructor
    /// <summary>
    /// An argument-based constructor that requires the viewmodel.
    /// </summary>
    /// <param name="viewModel">The viewmodel that is linked to this data handler.</param>
    public DwellTimeDataHandler(FeatureViewModel viewModel)
            : base(viewModel, FeatureSet.DwellTime)
    {
    }
    #endregion

    #region Properties
    /// <summary>
    /// A private property that returns the actual Dwelltime model.
    /// </summary>
    private DwellTimeViewModelData ActualModel { get { return (DwellTimeViewModelData)Model; } }

    /// <summary>
    /// A private property that returns the temporary Dwelltime model.
    /// </summary>
    private DwellTimeViewModelData TemporaryModel { get { return (DwellTimeViewModelData)TempModel; } }
    #endregion

    #region Public Methods
    /// <summary>
    /// A method that checks whether the model is valid to be saved to disk.
    /// </summary>
    /// <returns>True if the model is valid; otherwise false.</returns>
    public bool IsDataValidForSaving()
    {
        // Validity is checked on Model, while GetFeatureData checks ActualModel; both refer to the
        // same base Model, so the results agree.
        return Model.IsValid;
    }
    /// <summary>
    /// A method that returns the data of this feature (with respect to the provided model), to the caller.
    /// </summary>
    /// <param name="allowSaving">A flag that indicates whether the current model can be saved to disk, without any issues.</param>
    /// <returns>A FeatureData object that contains the data of this feature (with respect to the provided model), to the caller.</returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The returned object always carries the feature id, extension and version, even when it
        // holds no item tables.
        FeatureData taskData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);
        // An invalid model reports an error and returns the header only, with no items, so the
        // caller gets an empty but non-null result.
        if (!ActualModel.IsValid)
        {
            string msg = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(msg);
            return taskData;
        }

        // When saving is not allowed, only the header is returned, just as for an invalid model.
        if (allowSaving)
        {
            FeatureItemData activeData = new FeatureItemData();
            // Each setting is stored as a one-column, one-row bool table. The table and its column
            // share the item name, which SetFeatureData uses when it reads the value back.
            DataTable active = new DataTable(FeatureSet.DwellTime.Active);
            active.Columns.Add(FeatureSet.DwellTime.Active, typeof(bool));
            active.Rows.Add(ActualModel.Active.Value);
            activeData.ItemName = FeatureSet.DwellTime.Active;
            activeData.FeatureData = active;

            DataTable enabled = new DataTable(FeatureSet.DwellTime.Enabled);
            enabled.Columns.Add(FeatureSet.DwellTime.Enabled, typeof(bool));
            enabled.Rows.Add(ActualModel.Enabled.Value);

            FeatureItemData enabledData = new FeatureItemData();
            enabledData.ItemName = FeatureSet.DwellTime.Enabled;
            enabledData.FeatureData = enabled;

            // Dictionary Add throws on a duplicate key, so Active and Enabled must stay different
            // names.
            taskData.ItemData.Add(activeData.ItemName, activeData);
            taskData.ItemData.Add(enabledData.ItemName, enabledData);
        }

        // Done
        return taskData;
    }
    /// <summary>
    /// A method that sets the data of this feature (with respect to the provided model), to the view model.
    /// </summary>
    /// <param name="data">A FeatureData object that contains the data of this feature (with respect to the provided model).</param>
    /// <param name="allowLoadingEnabled">A flag that indicates whether the enabled state can be loaded.</param>
    /// <param name="allowLoadingConfiguration">A flag that indicates whether the configuration can be loaded.</param>
    /// <returns>A FeatureViewModel object that contains the data of this feature (with respect to the provided model), that was set to the view model.</returns>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Both items must be present, even if only one of them will be loaded, so that a partial
        // file is rejected as a whole.
        if (!data.ItemData.ContainsKey(FeatureSet.DwellTime.Active) || !data.ItemData.ContainsKey(FeatureSet.DwellTime.Enabled))
        {
            string msg = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(msg);
            return null;
        }

        // The values are loaded into a clone, so the live model stays unchanged until the caller
        // applies the result. Anything not loaded keeps its current value.
        DwellTimeViewModelData result = (DwellTimeViewModelData)ActualModel.Clone();
        if (allowLoadingConfiguration)
        {
            FeatureItemData item = data.ItemData[FeatureSet.DwellTime.Active];
            // Only row 0 is read. An empty table throws here, and a value that is not a bool
            // throws on the cast.
            result.Active.Value = (bool)item.FeatureData.Rows[0][FeatureSet.DwellTime.Active];
        }

        if (allowLoadingEnabled)
        {
            FeatureItemData item = data.ItemData[FeatureSet.DwellTime.Enabled];
            result.Enabled.Value = (bool)item.FeatureData.Rows[0][FeatureSet.DwellTime.Enabled];
        }

        // Done
        result.Validate();
        // The clone is validated before it is returned.
        return result;
    }
    /// <summary>
    /// An override method that reads the configuration (the feature-specific parameters), of the associated the feature to this data handler.
    /// </summary>
    public override void ReadConfiguration()
    {
        DwellTimeScript script = (DwellTimeScript)Script;
        // The Active read is keyed under Active, but the Enabled read is keyed under Values.
        // HandleFeatureDataReceived matches on these same keys.
        ExecuteReadWriteFunction(delegate { script.QueueActiveRead(ReadNode); }, FeatureSet.DwellTime.Active);
        ExecuteReadWriteFunction(delegate { script.QueueEnabledRead(ReadNode); }, FeatureSet.DwellTime.Values);
    }
    /// <summary>
    /// An override method that writes the configuration (the feature-specific parameters), of the associated the feature to this data handler.
    /// </summary>
    public override void WriteConfiguration()
    {
        DwellTimeScript script = (DwellTimeScript)Script;
        // Convert.ToByte on a bool gives 1 for true and 0 for false. This matches the read side,
        // which treats only 0x01 as true.
        byte[] dataActive = new byte[] { Convert.ToByte(ActualModel.Active.Value) };
        byte[] dataValues = new byte[] { Convert.ToByte(ActualModel.Enabled.Value) };

        // Enabled is written before Active, the reverse of the read order. Each write runs unlock,
        // write and lock on its own memory bank.
        ExecuteReadWriteFunction(delegate { script.QueueEnabledWrite(dataValues, WriteNode); }, FeatureSet.DwellTime.Values);
        ExecuteReadWriteFunction(delegate { script.QueueActiveWrite(dataActive, WriteNode); }, FeatureSet.DwellTime.Active);
    }
    #endregion

    #region Feature Script Events
    /// <summary>
    /// An overriden method that is invoked when the feature sends data to its associated data handler. This method has to be overriden in order to handle the data.
    /// </summary>
    /// <param name="featureName">The name of the feature whose data was received.</param>
    public override void HandleFeatureDataReceived(string featureName)
    {
        DataTable data = null;
        // Any other feature name is ignored. Results go into TemporaryModel, not ActualModel.
        if (featureName == FeatureSet.DwellTime.Active)
        {
            data = Script.GetData(FeatureSet.DwellTime.Active);
            TemporaryModel.Active.Value = (bool)data.Rows[0][FeatureSet.DwellTime.Active];
        }
        else if (featureName == FeatureSet.DwellTime.Values)
        {
            // A notification keyed Values is answered from the Enabled table, because the script
            // queues Enabled reads under the Values name.
            data = Script.GetData(FeatureSet.DwellTime.Enabled);
            TemporaryModel.Enabled.Value = (bool)data.Rows[0][FeatureSet.DwellTime.Enabled];
        }
    }
    #endregion
}
