using NativeCallForwarders;
using ObvoNia.Interface.Dialogs;
using Xunit;

namespace Tests.BelteTix
{
    // The grid's cells go through GridForwarder to the host's grid table and read back.
    public class GridDataTests
    {
        [Fact]
        public void CellWrittenThroughTheItemReadsBackWithItsCheckFlag()
        {
            var data = new DormerioGridControlData(300017, 41, new GridForwarder());
            data.Add(new DormerioGridControlDataItem(data));
            // A text cell never set reads empty, also after its check flag was written back.
            data[0].CharfeldCheck = false;
            Assert.Equal(string.Empty, data[0].Charfeld);
            data[0].Color = 5;
            data[0].Charfeld = "A";
            data[0].ColorCheck = false;
            Assert.Equal(5, data[0].Color);
            Assert.False(data[0].ColorCheck);
            Assert.Equal("A", data[0].Charfeld);
            Assert.True(data[0].CharfeldCheck);
        }

        [Fact]
        public void UpdateDataTakesTheHostRowsAndRowCountIsTheLimit()
        {
            var data = new DormerioGridControlData(300017, 42, new GridForwarder());
            data.Add(new DormerioGridControlDataItem(data));
            data.Add(new DormerioGridControlDataItem(data));
            data[1].Color = 3;
            data.RemoveAt(1); data.RemoveAt(0);
            data.UpdateData();
            Assert.Equal(2, data.Count);
            Assert.True(data.CanChangeActualRowTo(1));
            Assert.False(data.CanChangeActualRowTo(0));   // empty row
            Assert.False(data.CanChangeActualRowTo(2));   // == Count
        }
    }
}
