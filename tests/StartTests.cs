using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Emu64Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsMainWindowAndCloseSavesStateAndBackup()
        {
            var form = Emu64Test.StartMainForm();
            Assert.True(form.Visible);
            Assert.Equal("Emu64 V4.30", form.Text);
            Assert.True(Emu64Test.Field<Panel>(form, "C64ScreenOut").Visible);
            Assert.True(Emu64Test.Field<StatusStrip>(form, "StatusLeiste").Visible);
            string backup = Path.Combine(Emu64Test.DataDir, "Freez", "backup.frz");
            File.Delete(backup);
            form.Location = new System.Drawing.Point(12, 34);
            form.Close();
            Assert.Equal((12 << 16) | 34, (int)Emu64Test.Reg("Emu64FormPos"));
            Assert.True(File.Exists(backup));
        }
    }
}
