using System;
using System.Windows.Forms;
using PELDATO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELDATO.Tests
{
    /// <summary>
    /// One main window for the whole run, shown as the program shows it, with no device listed. Its
    /// WebSock serves http://localhost:51514/ws/ from then on.
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        public FormMain Main { get; private set; }

        public ProgramFixture()
        {
            Environment.SetEnvironmentVariable("WMI_PNP_ENTITIES", null);
            Main = new FormMain();
            Main.Show();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        public void Dispose()
        {
            Main.Dispose();
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }
}
