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
        [Fact]
        public void ASetPathGoesToTheFrontOfItsHistoryOnce()
        {
            DialogFrameworkConfig.ConfigPathWithHistory setting = DialogFrameworkConfig.Instance().ResourceHeaderSetting;
            try
            {
                setting.CurrentPath = @"C:\Icons\Old.h";
                setting.CurrentPath = @"C:\Icons\New.h";
                setting.CurrentPath = @"C:\Icons\Old.h";

                Assert.Equal(@"C:\Icons\Old.h", setting.CurrentPath);
                Assert.Equal(new[] { @"C:\Icons\Old.h", @"C:\Icons\New.h" }, setting.PathsHistory);
            }
            finally
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Dormebex\Configuration\DialogFramework_DesignTime", true))
                {
                    if (key != null)
                        key.DeleteValue("IconsHeaderPathHistory", false);
                }
            }
        }
    }
}
