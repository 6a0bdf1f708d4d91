/*
 * Exposes the dwell-time feature to the host as a plugin. It hands out the communication script, a
 * view model and a data handler for that feature, built from the fixed FeatureSet.DwellTime
 * identifiers.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureDwellTime
{
    public class FeatureDwellTime : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.DwellTime.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only the send-data script id is recognised, and any other id returns null.
            switch (scriptId)
            {
                case DwellTimeCommunicationScript.SendDwellTimeDataScriptId:
                    return new DwellTimeCommunicationScript(commManager);
            }

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // The featureId, readableName and special-parameter arguments are ignored, and the
            // FeatureSet id and short name are always used.
            return new DwellTimeViewModel(FeatureSet.DwellTime.FeatureId, FeatureSet.DwellTime.ShortName, featureVersion);
        }

        /// <summary>
        /// No device properties are applied to the view model.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The handler wraps the given view model, and featureSet and privilegesData are not
            // used.
            return new DwellTimeDataHandler(viewModel);
        }
    }
}
