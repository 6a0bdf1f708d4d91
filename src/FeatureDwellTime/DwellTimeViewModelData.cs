/*
 * Keeps the dwell-time feature's two boolean settings, Active and Enabled, as typed entries in the
 * base class's keyed parameter dictionary. The public constructor builds that dictionary and then
 * sets the defaults. The private constructor, used by Clone, builds its own dictionary and fills
 * it from the source model through base.Copy. Copy and the device comparison accept only this same
 * type and throw ArgumentException for any other model.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDwellTime
{
    public class DwellTimeViewModelData : FeatureViewModel
    {
        public DwellTimeViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The dictionary must exist before InitializeDefaults, because the defaults are
            // written through the Active and Enabled lookups.
            InitializeParameterDictionary();
            InitializeDefaults();
        }

        private DwellTimeViewModelData(DwellTimeViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Fresh Parameter objects are created here, so the clone does not use the source's
            // instances and is then filled from the source instead of the defaults.
            InitializeParameterDictionary();
            base.Copy(model);
        }

        /// <summary>
        /// Casts the dictionary entry, so the key must map to a Parameter&lt;bool&gt;.
        /// </summary>
        public Parameter<bool> Active => (Parameter<bool>)Parameters[FeatureSet.DwellTime.Active];
        public Parameter<bool> Enabled => (Parameter<bool>)Parameters[FeatureSet.DwellTime.Enabled];

        public override object Clone()
        {
            return new DwellTimeViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            if (!(model is DwellTimeViewModelData))
                throw new ArgumentException(Resources.ImpossibleCopyingDifferentViewModel);

            base.Copy(model);
            // Copied values are announced through the change event with true.
            InvokeViewModelChanged(true);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (!(other is DwellTimeViewModelData dwellTimeOther))
            {
                throw new ArgumentException(Resources.ImpossibleCopyingDifferentViewModel);
            }

            return base.EqualsWithParams(dwellTimeOther, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Sealed, so no subclass can replace the dictionary that both constructors depend on.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>()
            {
                [FeatureSet.DwellTime.Active] = new Parameter<bool>(FeatureSet.DwellTime.Active, Strings.ActiveDescription),
                [FeatureSet.DwellTime.Enabled] = new Parameter<bool>(FeatureSet.DwellTime.Enabled, Strings.EnabledDescription),
            };
        }

        /// <summary>
        /// Initializes the default values for all parameters.
        /// </summary>
        protected void InitializeDefaults()
        {
            // A new feature starts active but not enabled.
            HasEnabled = true;
            Active.Value = true;
            Enabled.Value = false;
        }
    }
}
