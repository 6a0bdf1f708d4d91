using FeatureGenerics.ViewModel;

namespace FeatureDwellTime
{
    /// <summary>
    /// The viewmodel for the dwell time feature.
    /// </summary>
    public sealed class DwellTimeViewModel : DwellTimeViewModelData
    {
        #region Constructors
        /// <summary>
        /// An argument-based constructor that requires the feature Id.
        /// </summary>
        /// <param name="featureId">An ID that is used solely for identification reasons between features and their appropriate data handlers.</param>
        /// <param name="readableName">The name that this feature will be called in the UI.</param>
        /// <param name="featureVersion">The version of this feature. If the feature didn't have any updates, then it should always be version 1.</param>
        /// <param name="featureIdExtension">An extension of the feature Id.</param>
        public DwellTimeViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
                : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Subscribe to event(s)
            SubscribeEvents();
        }
        #endregion

        /// <summary>
        /// An override method that performs the copying of one viewmodel to another.
        /// </summary>
        /// <param name="model">The source viewmodel that will be copied.</param>
        public override void Copy(FeatureViewModel model)
        {
            // Unsubscribe to event(s)
            UnsubscribeEvents();

            // Copy here
            base.Copy(model);

            // Re-subscribe to event(s)
            SubscribeEvents();

            // Notify that a change has been made
            InvokeViewModelChanged(true);
        }
    }
}
