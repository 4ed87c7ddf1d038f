using AlnoTo.PLC;
using Xunit;

namespace Tests
{
    public class AlnoToTests
    {
        [Fact]
        public void PlcMemory_KeptOverASecondInit_AndNotReadWithoutAMemoryForm()
        {
            // As PlcForm.PlcFormInit starts the editor.
            PLCStates.Init();
            AlnoTo.Parameters.Params.InitVariablesOnly();
            Assert.Equal(AlnoTo.Direct.Config.NumberPlcMemSize, PLCStates.PlcMemory.Length);

            // A register word as the ladder elements read it (PlcMemory[bca]).
            PLCStates.PlcMemory[120] = 0x28;
            int[] table = PLCStates.PlcMemory;

            // A second editor form initialises again: the table and its values stay.
            PLCStates.Init();
            Assert.Same(table, PLCStates.PlcMemory);

            // With no PLC memory form registered, the refresh reads nothing from the controller.
            PLCStates.PlcMemFormList.Clear();
            PLCStates.PlcMemoryRefresh();
            Assert.Equal(0x28, PLCStates.PlcMemory[120]);
        }

        [Fact]
        public void SetProgramNameToRT_FileThatDoesNotExist_FailsWithTheFileNameInTheError()
        {
            string missing = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "AlnoToMissing_" + System.Guid.NewGuid().ToString("N") + ".prg");
            string errortext = "";

            int r = AlnoTo.Channel.Programs.SetProgramNameToRT(true, 0, missing, ref errortext);

            // -5 is the code for a bad path or a missing file; nothing is loaded.
            Assert.Equal(-5, r);
            Assert.Contains(missing, errortext);
        }
    }
}
