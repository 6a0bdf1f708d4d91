using System;
using System.Collections.Generic;
using FeatureDwellTime;
using FeatureGenerics.Comm;
using FeatureGenerics.Comm.LLRP;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The plug-in's jobs, with its parts joined to a reader as the host joins them.
    /// </summary>
    public class DwellTimeTests
    {
        private const ushort ActiveBank = 0x9100;
        private const ushort EnabledBank = 0x9000;
        private const ushort Offset = 0x04;

        private readonly FeatureDwellTime.FeatureDwellTime plugin = new FeatureDwellTime.FeatureDwellTime();
        private readonly ReaderStandIn reader = new ReaderStandIn();
        private readonly NetworkNode node = new NetworkNode();
        private readonly List<string> errors = new List<string>();
        private readonly DwellTimeViewModelData model;
        private readonly FeatureDataHandlerBase handler;

        public DwellTimeTests()
        {
            model = (DwellTimeViewModelData)plugin.GetViewModel(1);
            handler = plugin.GetDataHandler(model);
            handler.Script = plugin.GetScript("SendDwellTimeData", reader);
            handler.ReadNode = node;
            handler.WriteNode = node;
            handler.ErrorMessage += errors.Add;
        }


        private void Hold(byte active, byte enabled)
        {
            foreach ((ushort bank, byte value) in new[] { (ActiveBank, active), (EnabledBank, enabled) })
            {
                reader.UnlockMemoryBank(node, bank);
                reader.WriteMemory(node, bank, Offset, new[] { value });
                reader.LockMemoryBank(node, bank);
            }
        }

        private static void AssertValues(bool active, bool enabled, DwellTimeViewModelData viewModel)
        {
            Assert.Equal((active, enabled), (viewModel.Active.Value, viewModel.Enabled.Value));
        }

        [Fact]
        public void HandsOutItsParts()
        {
            Assert.Equal("DwellTime", plugin.FeatureId);
            AssertValues(true, false, model);
            Assert.Equal("Dwell time active state", model.Active.Description);
            Assert.Equal("Dwell time values", model.Enabled.Description);
            Assert.IsAssignableFrom<IFileDataHandler>(handler);
            Assert.Equal(new List<ushort> { ActiveBank, EnabledBank }, handler.Script.UsedMemoryBanks());
            Assert.Null(plugin.GetScript("Unknown", reader));
        }
    }
}
