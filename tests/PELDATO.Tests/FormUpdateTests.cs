/*
 * Checks that FormUpdate enables its update button only when the file path box of the checked
 * radio target holds text, and that checking a target also enables that target's group box and
 * disables the other one. The form is owned by the shared main window and shown, so the checks run
 * against live controls.
 */
using System.Windows.Forms;
using Xunit;

namespace PELDATO.Tests
{
    [Collection("Program")]
    public class FormUpdateTests
    {
        private readonly FormMain main;

        public FormUpdateTests(ProgramFixture fixture)
        {
            main = fixture.Main;
        }

        [Fact]
        public void UpdateButton_FollowsThePathOfTheCheckedTarget()
        {
            using (FormUpdate update = new FormUpdate())
            {
                update.Owner = main;
                update.Show();
                // Find searches nested controls and takes the first match, so each name must exist
                // somewhere on the form.
                Button updateButton = ProgramFixture.Find<Button>(update, "btnUpdate");
                RadioButton mainTarget = ProgramFixture.Find<RadioButton>(update, "radioButton_Main");
                RadioButton subTarget = ProgramFixture.Find<RadioButton>(update, "radioButton_Sub");

                // The form opens with the main target checked and its path empty, so the button
                // starts disabled.
                Assert.True(mainTarget.Checked);
                Assert.False(updateButton.Enabled);

                ProgramFixture.Find<TextBox>(update, "txtFilePath2").Text = "fw.cyacd";
                subTarget.Checked = true;
                Assert.True(updateButton.Enabled);
                Assert.True(ProgramFixture.Find<GroupBox>(update, "groupBox_Sub").Enabled);
                Assert.False(ProgramFixture.Find<GroupBox>(update, "groupBox_Main").Enabled);

                // Going back to the main target disables the button again, because only the sub
                // path has text.
                mainTarget.Checked = true;
                Assert.False(updateButton.Enabled);

                ProgramFixture.Find<TextBox>(update, "txtFilePath").Text = "soft.bin";
                // The target is switched away and back so the button is read only after a target
                // change, with the main path now filled.
                subTarget.Checked = true;
                mainTarget.Checked = true;
                Assert.True(updateButton.Enabled);
            }
        }
    }
}
