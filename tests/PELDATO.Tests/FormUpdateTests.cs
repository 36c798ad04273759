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
                Button updateButton = ProgramFixture.Find<Button>(update, "btnUpdate");
                RadioButton main_ = ProgramFixture.Find<RadioButton>(update, "radioButton_Main");
                RadioButton sub = ProgramFixture.Find<RadioButton>(update, "radioButton_Sub");

                Assert.True(main_.Checked);
                Assert.False(updateButton.Enabled);

                ProgramFixture.Find<TextBox>(update, "txtFilePath2").Text = "fw.cyacd";
                sub.Checked = true;
                Assert.True(updateButton.Enabled);
                Assert.True(ProgramFixture.Find<GroupBox>(update, "groupBox_Sub").Enabled);
                Assert.False(ProgramFixture.Find<GroupBox>(update, "groupBox_Main").Enabled);

                main_.Checked = true;
                Assert.False(updateButton.Enabled);

                ProgramFixture.Find<TextBox>(update, "txtFilePath").Text = "soft.bin";
                sub.Checked = true;
                main_.Checked = true;
                Assert.True(updateButton.Enabled);
            }
        }
    }
}
