// Stands in for the host program's utility library, which is not part of this plug-in.
namespace Utility
{
    /// <summary>
    /// A feature of the host program.
    /// </summary>
    public interface IFeatures
    {
        string FeatureId { get; }
    }

    /// <summary>
    /// The features known to the host program and the names of their items.
    /// </summary>
    public static class FeatureSet
    {
        public static readonly DwellTimeFeature DwellTime = new DwellTimeFeature();

        public class DwellTimeFeature : IFeatures
        {
            public string FeatureId => "DwellTime";
            public string ShortName => "Dwell time";
            public string Active => "Active";
            public string Enabled => "Enabled";
            public string Values => "Values";
        }
    }

    /// <summary>
    /// The privileges of the user of the host program.
    /// </summary>
    public class PrivilegesData
    {
    }

    public static class Resources
    {
        public const string ImpossibleCopyingDifferentViewModel = "A view model can only be copied from or compared with one of the same type.";
    }
}

namespace Utility.Types
{
    /// <summary>
    /// A response of a reader.
    /// </summary>
    public class CommunicationMessage
    {
        public byte[] Data { get; set; }
    }
}
