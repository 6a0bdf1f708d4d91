using System;
using System.Linq;
using FeatureDwellTime;
using FeatureGenerics.Comm;
using FeatureGenerics.Comm.LLRP;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using NetworkLayout;

namespace Example
{
    /// <summary>
    /// Does the host's part for the dwell time plug-in: joins it to a reader, then reads, writes, saves and loads.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 2 || args.Any(arg => arg != "0" && arg != "1"))
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- ACTIVE ENABLED (each 0 or 1)");
                return 1;
            }

            // Get the plug-in's parts and join them to the reader, as the host does
            FeatureDwellTime.FeatureDwellTime plugin = new FeatureDwellTime.FeatureDwellTime();
            NetworkNode node = new NetworkNode();
            DwellTimeViewModelData model = (DwellTimeViewModelData)plugin.GetViewModel(1);
            FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
            FeatureScript script = plugin.GetScript("SendDwellTimeData", new ReaderStandIn());
            handler.Script = script;
            handler.ReadNode = node;
            handler.WriteNode = node;
            handler.ErrorMessage += message => Console.WriteLine("Error: " + message);
            Console.WriteLine($"Feature {plugin.FeatureId}, memory banks {string.Join(", ", script.UsedMemoryBanks().Select(bank => $"0x{bank:X4}"))}");

            // Read the reader
            handler.ReadConfiguration();
            Print("Read from the reader", (DwellTimeViewModelData)handler.TempModel);

            // Set the values that the user asked for
            model.Active.Value = args[0] == "1";
            model.Enabled.Value = args[1] == "1";
            Print("Set", model);
            Console.WriteLine($"Equals the reader: {model.EqualsViewModelFromDevice(handler.TempModel, true, true)}");

            // Write them, and read them back
            handler.WriteConfiguration();
            handler.ReadConfiguration();
            Print("Read back after the write", (DwellTimeViewModelData)handler.TempModel);
            Console.WriteLine($"Equals the reader: {model.EqualsViewModelFromDevice(handler.TempModel, true, true)}");

            // Save them to a feature file's data, and load them back
            IFileDataHandler fileHandler = (IFileDataHandler)handler;
            FeatureData data = fileHandler.GetFeatureData(true);
            Print("Saved and loaded", (DwellTimeViewModelData)fileHandler.SetFeatureData(data, true, true));
            return 0;
        }

        private static void Print(string title, DwellTimeViewModelData model)
        {
            Console.WriteLine($"{title}: Active {model.Active.Value}, Enabled {model.Enabled.Value}");
        }
    }
}
