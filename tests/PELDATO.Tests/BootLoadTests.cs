using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Xunit;

namespace PELDATO.Tests
{
    /// <summary>
    /// BootLoad as FormUpdate creates it, with the bootloader (04B4:B71D) attached through the
    /// CyUSB stand-in.
    /// </summary>
    [Collection("Program")]
    public class BootLoadTests : IDisposable
    {
        /// <summary>
        /// These match the "04B4:B71D" entry that the constructor sets.
        /// </summary>
        private const ushort VendorID = 0x04B4;
        private const ushort BootProductID = 0xB71D;

        private readonly FormUpdate form = new FormUpdate();
        private readonly List<int> progress = new List<int>();
        private readonly string file = Path.GetTempFileName();

        public BootLoadTests()
        {
            // Reporting is switched on because BackgroundWorker.ReportProgress throws while
            // WorkerReportsProgress is false.
            form.worker = new BackgroundWorker { WorkerReportsProgress = true };
            form.worker.ProgressChanged += (sender, e) => progress.Add(e.ProgressPercentage);
            Environment.SetEnvironmentVariable("CYUSB_HID_DEVICES", "04B4:B71D");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("CYUSB_HID_DEVICES", null);
            File.Delete(file);
            form.Dispose();
        }

        /// <summary>
        /// A row line: array ID, row number, data length, the data and the checksum, in hex.
        /// </summary>
        private static string Row(byte arrayID, ushort rowNum, byte[] data, int checksumError = 0)
        {
            // The row number and the data length each go in as two bytes, high byte first, so
            // Row(1, 0x102, 64 bytes) begins 01 01 02 00 40.
            List<byte> bytes = new List<byte> { arrayID, (byte)(rowNum >> 8), (byte)rowNum, (byte)(data.Length >> 8), (byte)data.Length };
            bytes.AddRange(data);
            byte sum = 0;
            bytes.ForEach(b => sum += b);
            // The checksum brings the byte sum of the row to 0 mod 256; for example, a sum of
            // 0x1F3 gives 0x0D. With checksumError 1 the sum comes to 1 instead.
            bytes.Add((byte)(-sum + checksumError));
            return ":" + BitConverter.ToString(bytes.ToArray()).Replace("-", "");
        }

        private static byte[] Data(int length, int seed)
        {
            byte[] data = new byte[length];
            // A fixed seed gives the same bytes on every run.
            new Random(seed).NextBytes(data);
            return data;
        }

        private int Program(params string[] rows)
        {
            // The fixed first line goes ahead of the rows.
            List<string> lines = new List<string> { "1E9602AA0000" };
            lines.AddRange(rows);
            File.WriteAllLines(file, lines);
            return new BootLoad(form, VendorID, BootProductID).BootLoadProgram(file);
        }

        [Fact]
        public void Program_SendsEveryRowAndReachesFullProgress()
        {
            int status = Program(Row(0, 0, Data(128, 1)), Row(0, 1, Data(100, 2)), Row(1, 0x102, Data(64, 3)));

            Assert.Equal(0, status);
            // Three rows give three reports, the last at 100.
            Assert.Equal(new[] { 86, 93, 100 }, progress);
        }

        [Fact]
        public void Program_RowWithWrongChecksum_FailsBeforeSending()
        {
            // Only the second row is bad, yet nothing may be reported, so every row has to be
            // checked before the first one is sent.
            int status = Program(Row(0, 0, Data(64, 1)), Row(0, 1, Data(64, 2), checksumError: 1));

            Assert.NotEqual(0, status);
            Assert.Empty(progress);
        }

        [Fact]
        public void Program_WithNoDeviceAttached_ReturnsMinusOne()
        {
            Environment.SetEnvironmentVariable("CYUSB_HID_DEVICES", null);

            Assert.Equal(-1, Program(Row(0, 0, Data(64, 1))));
        }
    }
}
