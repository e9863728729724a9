/*
 * Opens the main window and checks that it is visible and holds its named list and buttons.
 */
using System.Windows.Forms;
using Xunit;

public class MainFormTests
{
    [Fact]
    public void WindowOpensWithItsControls()
    {
        using (MainForm form = new MainForm())
        {
            form.Show();
            Application.DoEvents();
            Assert.True(form.Visible);
            foreach (string name in new string[] { "fileList", "addButton", "renameButton", "runButton" })
            {
                // Find with false searches only direct children, and Single fails on zero or
                // duplicate matches.
                Assert.Single(form.Controls.Find(name, false));
            }
        }
    }
}
