/*
 * Loads web addresses keyed by item id from a localized address file in a fresh current folder. A
 * lookup fills the AddressDescription it is given and returns true only for an id that is present
 * in the file.
 */
using System.IO;
using AddressCollectionFile;
using Xunit;

namespace Tests.BelteTix
{
    /// <summary>
    /// In the non-parallel collection, because the address file is looked up through the current
    /// folder.
    /// </summary>
    [Collection(WorkingFolder.Name)]
    public class WebAddressCollectionTests
    {
        [Fact]
        public void AButtonIdFindsItsAddressInTheLanguagesAddressFile()
        {
            using (new WorkingFolder())
            {
                File.WriteAllText(WebAddressCollectionManager.LocalisedWebAddressCollectionFileName,
                    "<WebAddressCollection><VersionNumber>1</VersionNumber><WebAddressItems>" +
                    "<AddressDescription ItemId=\"7\" DescriptionText=\"Help\" WebAddress=\"https://example.org/help\" />" +
                    "</WebAddressItems></WebAddressCollection>");
                WebAddressCollectionManager manager = WebAddressCollectionManager.GetInstance();
                manager.InitAddressCollection();

                AddressDescription found = new AddressDescription();
                Assert.True(manager.getDescriptionItemData(7, found));
                Assert.Equal("Help", found.DescriptionText);
                Assert.Equal("https://example.org/help", found.WebAddress);

                AddressDescription missing = new AddressDescription();
                Assert.False(manager.getDescriptionItemData(8, missing));
                // A failed lookup leaves the passed description unfilled.
                Assert.Null(missing.WebAddress);
            }
        }

        [Fact]
        public void WithoutAnAddressFileNoIdIsFound()
        {
            using (new WorkingFolder())
            {
                WebAddressCollectionManager manager = WebAddressCollectionManager.GetInstance();
                manager.InitAddressCollection();

                // No file is written here, so after InitAddressCollection the test expects id 7
                // from the other test not to be found.
                Assert.False(manager.getDescriptionItemData(7, new AddressDescription()));
            }
        }
    }
}
