/*
 * Tests the dwell time plug-in against the in-process ReaderStandIn, with the plug-in's parts
 * joined as the host joins them. xUnit builds a new instance for each test, so each test starts
 * with a fresh reader, node, model and handler. Hold puts chosen bytes in the reader before a read
 * or write. The tests check reading into the temporary model, writing, saving and loading feature
 * data, and comparing and copying view models.
 */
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
        /// <summary>
        /// The tests expect the plug-in to keep each flag as one byte at Offset in each of these
        /// banks, with the active bank first in UsedMemoryBanks.
        /// </summary>
        private const ushort ActiveBank = 0x9100;
        private const ushort EnabledBank = 0x9000;
        private const ushort Offset = 0x04;

        private readonly FeatureDwellTime.FeatureDwellTime plugin = new FeatureDwellTime.FeatureDwellTime();
        private readonly ReaderStandIn reader = new ReaderStandIn();
        private readonly NetworkNode node = new NetworkNode();
        /// <summary>
        /// Collects every message from the handler's ErrorMessage event, so a test can count the
        /// errors it raised.
        /// </summary>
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

        /// <summary>
        /// TempModel is the clone that reads fill, so reading it shows what came from the reader
        /// while the live model stays apart.
        /// </summary>
        private DwellTimeViewModelData Read => (DwellTimeViewModelData)handler.TempModel;
        private IFileDataHandler FileHandler => (IFileDataHandler)handler;

        /// <summary>
        /// Each bank is unlocked first because ReaderStandIn throws on a write to a locked bank. It
        /// is locked again so the plug-in must unlock banks itself, as on a fresh reader.
        /// </summary>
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
            // A new view model is expected to start with Active true and Enabled false.
            AssertValues(true, false, model);
            Assert.Equal("Dwell time active state", model.Active.Description);
            Assert.Equal("Dwell time values", model.Enabled.Description);
            Assert.IsAssignableFrom<IFileDataHandler>(handler);
            Assert.Equal(new List<ushort> { ActiveBank, EnabledBank }, handler.Script.UsedMemoryBanks());
            // A script name the plug-in does not know is expected to give null, not throw.
            Assert.Null(plugin.GetScript("Unknown", reader));
        }

        [Fact]
        public void ReadingFillsTheTemporaryModelOnly()
        {
            Hold(0x00, 0x01);
            handler.ReadConfiguration();
            AssertValues(false, true, Read);
            // The read leaves the live model at its starting values.
            AssertValues(true, false, model);

            Hold(0x01, 0x00);
            handler.ReadConfiguration();
            AssertValues(true, false, Read);
        }

        [Fact]
        public void ReadingTakesOnlyOneAsTrue()
        {
            Hold(0x01, 0x01);
            handler.ReadConfiguration();
            // 0x02 is expected to read as false, so only 0x01 counts as true. The first read of
            // true must not stick.
            Hold(0x02, 0x02);
            handler.ReadConfiguration();
            AssertValues(false, false, Read);
        }

        [Fact]
        public void WritingPutsTheValuesAndLeavesTheBanksLocked()
        {
            Hold(0x00, 0x01);
            // The written values come from the model (true, false), not from what Hold left in the
            // reader (0x00, 0x01), so the banks must end as 0x01 and 0x00.
            handler.WriteConfiguration();
            Assert.Equal(0x01, reader.ReadMemory(node, ActiveBank, Offset, 1)[0]);
            Assert.Equal(0x00, reader.ReadMemory(node, EnabledBank, Offset, 1)[0]);
            // These writes throw only if the plug-in locked both banks again after writing.
            Assert.Throws<InvalidOperationException>(() => reader.WriteMemory(node, ActiveBank, Offset, new byte[] { 0 }));
            Assert.Throws<InvalidOperationException>(() => reader.WriteMemory(node, EnabledBank, Offset, new byte[] { 0 }));
        }

        [Fact]
        public void SavingGivesTheItemsOnlyWhenAllowed()
        {
            model.Active.Value = false;
            model.Enabled.Value = true;
            FeatureData data = FileHandler.GetFeatureData(true);
            Assert.Equal(false, data.ItemData["Active"].FeatureData.Rows[0]["Active"]);
            Assert.Equal(true, data.ItemData["Enabled"].FeatureData.Rows[0]["Enabled"]);

            // With saving not allowed, the data keeps its feature id but holds no items.
            data = FileHandler.GetFeatureData(false);
            Assert.Equal("DwellTime", data.FeatureId);
            Assert.Empty(data.ItemData);
        }

        [Fact]
        public void LoadingGivesANewModelWithTheAllowedValues()
        {
            model.Active.Value = false;
            model.Enabled.Value = true;
            FeatureData data = FileHandler.GetFeatureData(true);
            model.Active.Value = true;
            model.Enabled.Value = false;

            // Here only Enabled is loaded: true from the file, with Active true from the model. In
            // the next call only the configuration is loaded: Active false from the file, with
            // Enabled false from the model.
            AssertValues(true, true, (DwellTimeViewModelData)FileHandler.SetFeatureData(data, true, false));
            AssertValues(false, false, (DwellTimeViewModelData)FileHandler.SetFeatureData(data, false, true));
            // The live model is unchanged, so SetFeatureData is expected to return a new model.
            AssertValues(true, false, model);
        }

        [Fact]
        public void LoadingRefusesAFileMissingAnItem()
        {
            FeatureData data = FileHandler.GetFeatureData(true);
            data.ItemData.Remove("Enabled");
            // A file missing an item is expected to load as null and to raise exactly one error
            // message.
            Assert.Null(FileHandler.SetFeatureData(data, false, true));
            Assert.Single(errors);
        }

        [Fact]
        public void ComparingWithTheReaderAndCopyingWhatWasRead()
        {
            Hold(0x00, 0x01);
            handler.ReadConfiguration();
            // The model's defaults (true, false) differ from the read (false, true). After Copy
            // they are expected to match.
            Assert.False(model.EqualsViewModelFromDevice(Read, true, true));

            model.Copy(Read);
            AssertValues(false, true, model);
            Assert.True(model.EqualsViewModelFromDevice(Read, true, true));
        }

        [Fact]
        public void CopyingOrComparingAnotherViewModelTypeThrows()
        {
            OtherViewModel other = new OtherViewModel();
            Assert.Throws<ArgumentException>(() => model.Copy(other));
            Assert.Throws<ArgumentException>(() => model.EqualsViewModelFromDevice(other, true, true));
        }

        /// <summary>
        /// A view model of another type, with no parameters and a Clone that returns itself, used
        /// to make Copy and EqualsViewModelFromDevice throw.
        /// </summary>
        private class OtherViewModel : FeatureViewModel
        {
            public OtherViewModel()
                    : base("Other", "Other", 1, null)
            {
            }

            public override object Clone() => this;
            public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration) => false;
            public override void InitializeParameterDictionary()
            {
            }
        }
    }
}
