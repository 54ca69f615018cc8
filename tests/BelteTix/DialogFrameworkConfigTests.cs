using BelteTix;
using Microsoft.Win32;
using Xunit;

namespace Tests.BelteTix
{
    /// <summary>
    /// The design-time path histories kept in the user's registry.
    /// </summary>
    public class DialogFrameworkConfigTests
    {
        private const string KeyPath = @"Software\Dormebex\Configuration\DialogFramework_DesignTime";

        [Fact]
        public void ASetPathGoesToTheFrontOfItsHistoryOnce()
        {
            // The first key of the settings path that is not there yet is created by the test and removed after it.
            string createdKey = null;
            foreach (string path in new[] { @"Software\Dormebex", @"Software\Dormebex\Configuration", KeyPath })
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path))
                {
                    if (key == null && createdKey == null)
                        createdKey = path;
                }
            }
            DialogFrameworkConfig.ConfigPathWithHistory setting = DialogFrameworkConfig.Instance().ResourceHeaderSetting;
            try
            {
                setting.CurrentPath = @"C:\Icons\Old.h";
                setting.CurrentPath = @"C:\Icons\New.h";
                setting.CurrentPath = @"C:\Icons\Old.h";

                Assert.Equal(@"C:\Icons\Old.h", setting.CurrentPath);
                Assert.Equal(new[] { @"C:\Icons\Old.h", @"C:\Icons\New.h" }, setting.PathsHistory);

                // A history stored meanwhile, as by another instance, keeps its entries behind a newly set path.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
                    key.SetValue("IconsHeaderPathHistory", new[] { @"C:\Icons\Other.h" }, RegistryValueKind.MultiString);
                setting.CurrentPath = @"C:\Icons\Old.h";
                Assert.Equal(new[] { @"C:\Icons\Old.h", @"C:\Icons\Other.h" }, setting.PathsHistory);
            }
            finally
            {
                if (createdKey != null)
                    Registry.CurrentUser.DeleteSubKeyTree(createdKey, false);
                else
                {
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath, true))
                    {
                        if (key != null)
                            key.DeleteValue("IconsHeaderPathHistory", false);
                    }
                }
            }
        }
    }
}
