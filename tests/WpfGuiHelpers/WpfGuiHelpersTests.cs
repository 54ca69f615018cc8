/*
 * Tests for the WPF helper types: the DoubleBoxProperties and CheckBoxProperties models, which
 * separate the user-side Value from the program-side Data and can post their change notifications
 * instead of raising them; IndexStringParser; the pipe and JSON forms read by InfoIconInformation;
 * and DirectoryHelpers. Each test builds its own objects. Only the deferred-notification test
 * swaps the thread's SynchronizationContext, and it restores the previous one in a finally block.
 * The directory test creates a unique temp folder and deletes it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using AttachedCommandBehavior;
using WpfCustomControls;
using WpfGuiHelpers;
using Xunit;

namespace Tests.WpfGuiHelpers
{
    public class WpfGuiHelpersTests
    {
        /// <summary>A synchronization context that keeps posted calls until RunAll.</summary>
        private class QueuingContext : SynchronizationContext
        {
            /// <summary>
            /// Callbacks are kept in the order they were posted, and RunAll replays them in that
            /// same order.
            /// </summary>
            private readonly Queue<Action> _posted = new Queue<Action>();

            public override void Post(SendOrPostCallback d, object state) => _posted.Enqueue(() => d(state));

            public void RunAll()
            {
                // Count is checked again on every pass, so a call that posts more work during
                // RunAll also gets run before RunAll returns.
                while (_posted.Count > 0)
                    _posted.Dequeue()();
            }
        }

        [Fact]
        public void DoubleBox_ValueIsTheUserSideAndDataTheProgramSide()
        {
            // The initializer sets IsVariable after the constructor has stored 2.0, so the box
            // starts as a varying selection.
            var box = new DoubleBoxProperties(2.0) { IsVariable = true };
            var raised = new List<string>();
            box.PropertyChanged += (_, e) => raised.Add(e.PropertyName);

            // A varying selection reads 0; the program may still store a number meanwhile.
            Assert.Equal(0.0, box.Value);
            // The list checked below is filled by this assignment and the next one together, in
            // the order Value, Value, IsVariable.
            box.Data = 3.0;
            Assert.True(box.IsVariable);
            Assert.False(box.IsModified);

            // A user-side assignment writes through to Data, ends the varying state and marks the
            // box as modified.
            box.Value = 4.0;
            Assert.Equal(4.0, box.Data);
            Assert.False(box.IsVariable);
            Assert.True(box.IsModified);
            Assert.Equal(new[] { "Value", "Value", "IsVariable" }, raised);

            // Once fixed, changes of 1e-11 or less from the program are dropped.
            box.Data = 4.0 + 1e-12;
            // 4.0 + 1e-12 differs from the stored 4.0 by 1e-12, which is within 1e-11, so Data
            // keeps 4.0 and the count stays at 3.
            Assert.Equal(4.0, box.Data);
            Assert.Equal(3, raised.Count);
        }

        [Fact]
        public void DoubleBox_NotImmediately_PostsItsNotificationsToTheSynchronizationContext()
        {
            var box = new DoubleBoxProperties(1.0);
            // With false, notifications are posted to the current SynchronizationContext rather
            // than raised during the setter.
            box.SetNotifyPropertyChangedImmediately(false);
            var raised = new List<string>();
            box.PropertyChanged += (_, e) => raised.Add(e.PropertyName);
            var context = new QueuingContext();
            var previous = SynchronizationContext.Current;
            // Installed only around the assignment, so the post lands in this queue and not in
            // whatever context the test runner uses.
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                box.Value = 2.0;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }

            // Nothing is raised until the queued calls run.
            Assert.Empty(raised);
            context.RunAll();
            Assert.Equal(new[] { "Value", "IsVariable" }, raised);
        }

        [Fact]
        public void CheckBox_UserChoiceRunsTheCommand_ProgramChangeDoesNot()
        {
            var executed = new List<object>();
            // Whatever the command receives is recorded, which lets the test check both how often
            // it ran and with which argument.
            var box = new CheckBoxProperties(false) { Command = new SimpleCommand(executed.Add) };

            // A program-side change leaves the command unrun and the box unmodified.
            box.Data = true;
            Assert.Empty(executed);
            Assert.False(box.IsModified);

            box.Value = false;
            // A user change runs the command once, with the box itself as the argument.
            Assert.Equal(new object[] { box }, executed);
            Assert.True(box.IsModified);

            // A null Value makes the box a varying selection, and the command does not run again.
            box.Value = null;
            Assert.True(box.IsVariable);
            Assert.Null(box.Value);
            Assert.Single(executed);

            // Either constructor gives a visible, enabled box; a change of IsEnabled notifies IsEnabled.
            Assert.True(box.IsVisible && box.IsEnabled);
            Assert.True(new CheckBoxProperties().IsVisible);
            var raised = new List<string>();
            box.PropertyChanged += (_, e) => raised.Add(e.PropertyName);
            box.IsEnabled = false;
            Assert.Equal(new[] { "IsEnabled" }, raised);
        }

        [Fact]
        public void IndexStringParser_TurnsRangesIntoAnAscendingList()
        {
            // With 7 as the bound, "1,3-5" expands the range 3-5 into 3, 4, 5 after 1. Both "0"
            // and "8" are out of range.
            var result = new IndexStringParser("1,3-5", 7, false).Parse();

            Assert.Equal(IndexerStatusEnum.Valid, result.Item1);
            Assert.Equal(new[] { 1, 3, 4, 5 }, result.Item2);
        }

        // The status goes by name: test discovery under Mono cannot serialize an enum of WpfGuiHelpers, whose
        // assembly attributes need PresentationFramework.
        [Theory]
        [InlineData("1,3,2", nameof(IndexerStatusEnum.InvalidIndexOrder))]
        [InlineData("5-3", nameof(IndexerStatusEnum.InvalidIndexOrder))]
        [InlineData("1,,2", nameof(IndexerStatusEnum.InvalidIndexOrder))]
        [InlineData("1,8", nameof(IndexerStatusEnum.InvalidOutOfRange))]
        [InlineData("0", nameof(IndexerStatusEnum.InvalidOutOfRange))]
        [InlineData("3-5,4", nameof(IndexerStatusEnum.InvalidRepeatedIndex))]
        [InlineData("1;2", nameof(IndexerStatusEnum.InvalidCharacters))]
        public void IndexStringParser_ReportsTheFirstRuleTheTextBreaks(string text, string expected)
        {
            // Item1 is the status; it is compared through ToString so that the theory data holds
            // only strings.
            Assert.Equal(expected, new IndexStringParser(text, 7, false).Parse().Item1.ToString());
        }

        [Fact]
        public void InfoIconInformation_ReadsThePipeFormat()
        {
            // The fields after the leading pipe fill the three text, image-id, width and height
            // groups in turn, and the last field gives the icon kind.
            var info = InfoIconInformation.DeserializeIconInformation("|Title|Text|img1|16|12|Second|img2|8|6|Third|img3|4|2|1");

            Assert.Equal("Title", info.ToolTipText);
            Assert.Equal("img2", info.ToolTipVectorImage2Id);
            Assert.Equal(6, info.ToolTipVectorImageHeight2);
            Assert.Equal("Third", info.ToolTipText3);
            Assert.Equal(IconTypeEnum.WarningIcon, info.IconType);

            // Missing trailing fields stay empty.
            var shortInfo = InfoIconInformation.DeserializeIconInformation("|Title");
            Assert.Equal("Title", shortInfo.ToolTipText);
            // Fields beyond the text given stay null.
            Assert.Null(shortInfo.ToolTipText1);
            // With no icon field, the type is the info icon.
            Assert.Equal(IconTypeEnum.InfoIcon, shortInfo.IconType);
        }

        [Fact]
        public void InfoIconInformation_WritesJsonAndReadsItBack()
        {
            // The second and third groups are left empty as null text and zero sizes, and 99 is
            // the icon kind.
            string json = InfoIconInformation.SerializeIconInformation("Title", "Text", "img1", 16, 12, null, null, 0, 0, null, null, 0, 0, 99);
            var info = InfoIconInformation.DeserializeIconInformation(json);

            // The output is a JSON object, yet DeserializeIconInformation reads it just as it
            // reads the pipe form.
            Assert.StartsWith("{", json);
            Assert.Equal("Text", info.ToolTipText1);
            Assert.Equal(16, info.ToolTipVectorImageWidth);
            Assert.Null(info.ToolTipText2);
            // An unknown icon kind falls back to the info icon.
            Assert.Equal(IconTypeEnum.InfoIcon, info.IconType);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("no icon here")]
        [InlineData("{\"ToolTipText\": ")]
        public void InfoIconInformation_GivesNullForTextItCannotRead(string text)
        {
            // Null, text in neither form and truncated JSON all give null rather than an
            // exception.
            Assert.Null(InfoIconInformation.DeserializeIconInformation(text));
        }

        [Fact]
        public void DirectoryHelpers_SearchesEachFilterAndGivesNullForAMissingFolder()
        {
            // A new Guid in the name keeps runs from sharing a folder.
            string folder = Path.Combine(Path.GetTempPath(), "WpfGuiHelpersTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            try
            {
                foreach (var name in new[] { "a.txt", "b.xml", "c.dat" })
                    File.WriteAllText(Path.Combine(folder, name), "");
                string missing = Path.Combine(folder, "missing");

                // The filter is split at semicolons and each pattern is searched, so c.dat matches
                // none; names are sorted because the result order is not fixed.
                var files = DirectoryHelpers.GetFiles(folder, "*.txt;*.xml", SearchOption.TopDirectoryOnly);
                Assert.Equal(new[] { "a.txt", "b.xml" }, files.Select(Path.GetFileName).OrderBy(n => n));
                Assert.Equal(new[] { "sub" }, DirectoryHelpers.GetDirectories(folder).Select(Path.GetFileName));
                // A missing folder gives null, not an empty list.
                Assert.Null(DirectoryHelpers.GetFiles(missing, "*.*", SearchOption.AllDirectories));
                Assert.Null(DirectoryHelpers.GetDirectories(new DirectoryInfo(missing)));
            }
            finally
            {
                // The recursive delete runs even when an assertion fails.
                Directory.Delete(folder, true);
            }
        }
    }
}
