// Stands in for the host program's feature library, which is not part of this plug-in.
using System;
using FeatureGenerics.Comm;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureGenerics.DataHandler
{
    /// <summary>
    /// The base of a feature's data handler: joins the feature's view model to its script.
    /// </summary>
    public abstract class FeatureDataHandlerBase
    {
        private FeatureScript script;

        protected FeatureDataHandlerBase(FeatureViewModel viewModel, IFeatures feature)
        {
            Model = viewModel;
            TempModel = (FeatureViewModel)viewModel.Clone();
            FeatureId = feature.FeatureId;
        }

        /// <summary>
        /// The live view model.
        /// </summary>
        public FeatureViewModel Model { get; }
        /// <summary>
        /// A clone of the live view model, filled by reads from the reader.
        /// </summary>
        public FeatureViewModel TempModel { get; }
        public string FeatureId { get; }
        public NetworkNode ReadNode { get; set; }
        public NetworkNode WriteNode { get; set; }

        public FeatureScript Script
        {
            get { return script; }
            set
            {
                if (script != null)
                {
                    script.FeatureDataReceived -= HandleFeatureDataReceived;
                }
                script = value;
                if (script != null)
                {
                    script.FeatureDataReceived += HandleFeatureDataReceived;
                }
            }
        }

        /// <summary>
        /// Raised with a message that the host shows to the user.
        /// </summary>
        public event Action<string> ErrorMessage;

        public abstract void ReadConfiguration();
        public abstract void WriteConfiguration();

        public virtual void HandleFeatureDataReceived(string featureName)
        {
        }

        protected void ExecuteReadWriteFunction(Action action, string name)
        {
            action();
        }

        protected void InvokeErrorMessage(string message)
        {
            ErrorMessage?.Invoke(message);
        }
    }

    /// <summary>
    /// A data handler whose feature the host saves to and loads from its feature files.
    /// </summary>
    public interface IFileDataHandler
    {
        bool IsDataValidForSaving();
        FeatureData GetFeatureData(bool allowSaving);
        FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration);
    }
}
