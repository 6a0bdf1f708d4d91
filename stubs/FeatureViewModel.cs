// Stands in for the host program's feature library, which is not part of this plug-in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureGenerics.ViewModel
{
    /// <summary>
    /// The base of a feature's view model: its parameters by name.
    /// </summary>
    public abstract class FeatureViewModel : ICloneable
    {
        private const string EnabledParameterName = "Enabled";

        protected FeatureViewModel(string featureId, string readableName, int featureVersion, int? featureIdExtension)
        {
            FeatureId = featureId;
            ReadableName = readableName;
            FeatureVersion = featureVersion;
            FeatureIdExtension = featureIdExtension;
        }

        public string FeatureId { get; }
        public string ReadableName { get; }
        public int FeatureVersion { get; }
        public int? FeatureIdExtension { get; }
        public Dictionary<string, Parameter> Parameters { get; protected set; }
        public bool HasEnabled { get; protected set; }
        public bool IsValid { get; private set; } = true;

        /// <summary>
        /// Raised when a value of the view model has changed.
        /// </summary>
        public event Action<bool> ViewModelChanged;

        public abstract object Clone();
        public abstract bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration);
        public abstract void InitializeParameterDictionary();

        /// <summary>
        /// Copies the values of the parameters that both view models hold under the same name.
        /// </summary>
        public virtual void Copy(FeatureViewModel model)
        {
            foreach (KeyValuePair<string, Parameter> parameter in Parameters)
            {
                if (model.Parameters.TryGetValue(parameter.Key, out Parameter source))
                {
                    parameter.Value.ObjectValue = source.ObjectValue;
                }
            }
        }

        public void Validate()
        {
            IsValid = Parameters.Values.All(parameter => parameter.ObjectValue != null);
        }

        /// <summary>
        /// Compares the Enabled parameter when compareEnable is set, and the others when
        /// compareConfiguration is set.
        /// </summary>
        protected bool EqualsWithParams(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            return Parameters.All(parameter =>
                !(parameter.Key == EnabledParameterName ? compareEnable : compareConfiguration)
                || Equals(parameter.Value.ObjectValue, other.Parameters[parameter.Key].ObjectValue));
        }

        protected void InvokeViewModelChanged(bool changed)
        {
            ViewModelChanged?.Invoke(changed);
        }

        protected void SubscribeEvents()
        {
            foreach (Parameter parameter in Parameters.Values)
            {
                parameter.ValueChanged += OnParameterValueChanged;
            }
        }

        protected void UnsubscribeEvents()
        {
            foreach (Parameter parameter in Parameters.Values)
            {
                parameter.ValueChanged -= OnParameterValueChanged;
            }
        }

        private void OnParameterValueChanged()
        {
            InvokeViewModelChanged(true);
        }
    }

    /// <summary>
    /// A named setting of a feature, with the description the host shows.
    /// </summary>
    public abstract class Parameter
    {
        protected Parameter(string name, string description)
        {
            Name = name;
            Description = description;
        }

        public string Name { get; }
        public string Description { get; }
        public abstract object ObjectValue { get; set; }

        public event Action ValueChanged;

        protected void InvokeValueChanged()
        {
            ValueChanged?.Invoke();
        }
    }

    public class Parameter<T> : Parameter
    {
        private T value;

        public Parameter(string name, string description)
                : base(name, description)
        {
        }

        public T Value
        {
            get { return value; }
            set
            {
                this.value = value;
                InvokeValueChanged();
            }
        }

        public override object ObjectValue
        {
            get { return Value; }
            set { Value = (T)value; }
        }
    }
}
