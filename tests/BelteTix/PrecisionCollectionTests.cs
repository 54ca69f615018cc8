/*
 * Runs the precision collection through the host's clear-then-load sequence in a fresh current
 * folder, where its file is read and written. Without a file, or with a file that is not a
 * precision collection, loading yields the 28 default entries. A saved value survives a reload,
 * while a value set after saving does not.
 */
using System.IO;
using PrecisionCollectionHandler;
using Xunit;
using Unit = PrecisionCollectionHandler.PrecisionPrescription.MeasurementUnitTypeEnum;

namespace Tests.BelteTix
{
    /// <summary>
    /// Joins the collection that runs without parallelism, since the file lives in the shared
    /// current folder.
    /// </summary>
    [Collection(WorkingFolder.Name)]
    public class PrecisionCollectionTests
    {
        // As the host's PopulatePrecisionCollection does it.
        private static PrecisionCollectionManager Populate()
        {
            PrecisionCollectionManager manager = PrecisionCollectionManager.GetInstance();
            manager.ClearPrecisionCollection();
            manager.LoadPrecisionCollection();
            return manager;
        }

        [Fact]
        public void WithoutAFileTheDefaultsAreLoadedAndAStoredPrecisionComesBack()
        {
            using (new WorkingFolder())
            {
                PrecisionCollectionManager manager = Populate();
                Assert.Equal(28, manager.GetPrecisionCollection().PrecisionCollectionItemList.Count);
                Assert.Equal(5, manager.getPrecisionPrescription(Unit.longitudinal_m));

                Assert.True(manager.setPrecisionPrescription(Unit.longitudinal_m, 2));
                manager.SavePrecisionCollection();
                // This value is set after saving, so the reload below must bring back the saved 2,
                // not 7.
                manager.setPrecisionPrescription(Unit.longitudinal_m, 7);

                manager = Populate();
                Assert.Equal(2, manager.getPrecisionPrescription(Unit.longitudinal_m));
                // Entries that were not changed keep their defaults, and the save and reload leave
                // the count at 28.
                Assert.Equal(6, manager.getPrecisionPrescription(Unit.angle_deg));
                Assert.Equal(28, manager.GetPrecisionCollection().PrecisionCollectionItemList.Count);
            }
        }

        [Fact]
        public void AFileThatIsNoPrecisionCollectionGivesTheDefaults()
        {
            using (new WorkingFolder())
            {
                File.WriteAllText(PrecisionCollectionManager.PrecisonCollectionFileName, "no xml");

                PrecisionCollectionManager manager = Populate();

                Assert.Equal(28, manager.GetPrecisionCollection().PrecisionCollectionItemList.Count);
                Assert.Equal(2, manager.getPrecisionPrescription(Unit.longitudinal_mm));
            }
        }
    }
}
