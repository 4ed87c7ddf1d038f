using System;
using System.IO;
using System.Linq;
using System.Reflection;
using MiriRel;
using TelmeDor;
using Xunit;

namespace Tests
{
    public class MiriRelTests
    {
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void LogViewerControl_FileImport_FillsListAndDiagram()
        {
            string file = Path.Combine(Path.GetTempPath(), "mirirel_" + Guid.NewGuid().ToString("N") + ".log");
            File.WriteAllLines(file, new[] {
                "2026.01.05 08:00:00.0000 -----------------LOG START----------------",
                "2026.01.05 08:00:05.0000 9 01990101 W: EDIT mode",
                "2026.01.05 08:10:00.0000 9 01990101 W: AUTM mode",
                "2026.01.05 08:20:00.0000 2 01200501 A: Drilled coordinates open file error",
                "2026.01.05 09:00:00.0000 9 01990101 W: EDIT mode" });
            try
            {
                using (var lvc = new LogViewerControl())
                {
                    lvc.SetLoad(true);
                    lvc.FileImport(file);

                    Assert.Equal(5, Field<VELRETORViewer>(lvc, "velretorViewer1").Lines.Count);
                    var diagram = Field<TimeLogDiagram>(lvc, "timeLogDiagram");
                    Assert.Single(diagram.Items);
                    var day = diagram.Items[0].SubItems;
                    // Before LOG START nothing is known; channel 1 edits 10 min, then runs in auto for 50 min.
                    Assert.Contains(day, s => s.Channel == 0 && s.DateState == TimeLogDiagram.TimeLogState.None && s.TimeValue == 8 * 3600000L);
                    Assert.Contains(day, s => s.Channel == 1 && s.DateState == TimeLogDiagram.TimeLogState.Edit && s.TimeValue == 600000L);
                    Assert.Contains(day, s => s.Channel == 1 && s.DateState == TimeLogDiagram.TimeLogState.Auto && s.TimeValue == 3000000L);
                }
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void LogViewerControl_ControllerStartStampedSecondsEarly_StaysOnTheSameDay()
        {
            string file = Path.Combine(Path.GetTempPath(), "mirirel_" + Guid.NewGuid().ToString("N") + ".log");
            File.WriteAllLines(file, new[] {
                "2026.01.05 08:00:00.0000 -----------------LOG START----------------",
                "2026.01.05 08:00:05.0000 9 00900000 W: Controller start",
                "2026.01.05 08:10:00.0000 9 01990101 W: AUTM mode",
                "2026.01.05 08:09:58.0000 9 00900000 W: Controller start",
                "2026.01.05 09:00:00.0000 9 01990101 W: EDIT mode" });
            try
            {
                using (var lvc = new LogViewerControl())
                {
                    lvc.SetLoad(true);
                    // A 2 s step back is no clock reset: no date error box, one day row.
                    Assert.Empty(Ui.AnswerBoxes(() => lvc.FileImport(file)));
                    Assert.Single(Field<TimeLogDiagram>(lvc, "timeLogDiagram").Items);
                }
            }
            finally { File.Delete(file); }
        }
    }
}
