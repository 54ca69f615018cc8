/*
 * Times named sections through the PerfCountHelper instance, but only while
 * DormerioConfigResources.Instance.TimeInitExcMsgBox is true, so each test sets that flag first
 * and the switched-off test sets it back to true at its end. A plain section runs from Start to
 * Stop. A distributed one adds up each StartDistributed and StopDistributed pair and counts the
 * pairs.
 */
using System.Diagnostics;
using System.Linq;
using System.Threading;
using WpfGuiHelpers;
using Xunit;

namespace Tests.BelteTix
{
    /// <summary>
    /// The timing sections as the dialogs use them; the host's configuration switches the timing
    /// on.
    /// </summary>
    public class PerfCountHelperTests
    {
        [Fact]
        public void ASectionMeasuresTheTimeFromStartToStopInMilliseconds()
        {
            DormerioConfigResources.Instance.TimeInitExcMsgBox = true;
            PerfCountHelper helper = PerfCountHelper.instance();

            helper.Start("Dlg ctor to Show");
            Thread.Sleep(30);
            PerfCountHelper.PerfCountSection section = helper.Stop("Dlg ctor to Show");

            // A 30 ms sleep is asserted as 25 to 5000 ms, leaving room on both sides of the sleep
            // for timer coarseness and thread scheduling.
            Assert.InRange(section.Duration, 25.0, 5000.0);
            Assert.Equal(section.Duration, helper.Duration("Dlg ctor to Show"));
            Assert.Contains(helper.ExistingSections, s => s.Name == "Dlg ctor to Show");
        }

        [Fact]
        public void ADistributedSectionAddsUpItsParts()
        {
            DormerioConfigResources.Instance.TimeInitExcMsgBox = true;
            PerfCountHelper helper = PerfCountHelper.instance();

            var whole = Stopwatch.StartNew();
            for (int i = 0; i < 2; i++)
            {
                helper.StartDistributed("init visitor");
                Thread.Sleep(20);
                helper.StopDistributed("init visitor");
                Thread.Sleep(100);
            }
            whole.Stop();
            PerfCountHelper.PerfCountSection section = helper.ExistingSections.Single(s => s.Name == "init visitor");

            // The parts add up: at least the time slept inside them, less than the whole loop.
            Assert.Equal(2, section.AccumulationsCount);
            // Two parts of 20 ms give at least 40. The 100 ms sleep after each part lies outside
            // it, so the sum stays below the whole loop less one of those sleeps.
            Assert.InRange(section.Duration, 40.0, whole.Elapsed.TotalMilliseconds - 100.0);
        }

        [Fact]
        public void WithTimingSwitchedOffNothingIsMeasured()
        {
            DormerioConfigResources.Instance.TimeInitExcMsgBox = false;
            PerfCountHelper helper = PerfCountHelper.instance();

            helper.Start("switched off");

            // With the flag false, Stop gives no section and Duration gives 0.0.
            Assert.Null(helper.Stop("switched off"));
            Assert.Equal(0.0, helper.Duration("switched off"));
            DormerioConfigResources.Instance.TimeInitExcMsgBox = true;
        }
    }
}
