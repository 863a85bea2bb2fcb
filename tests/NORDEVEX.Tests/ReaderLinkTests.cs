using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using DalnoVan.RdrAccess;
using ReaderDevice;
using Xunit;

namespace NORDEVEX.Tests
{
    /// <summary>The serial link (through a socat pty joined to the reader stand-in) and the modem link (TAPI stand-in).</summary>
    [Collection("ReaderFcsMode")]
    public class ReaderLinkTests
    {
        [Fact]
        public void SerialStatusAndTimeThroughAPty()
        {
            using (var dev = new ReaderDeviceServer(0, 1))
            {
                dev.Start();
                // A unique link path per run, so leftover links from other runs cannot be picked
                // up.
                string pty = Path.Combine(Path.GetTempPath(), "rdr-" + Guid.NewGuid().ToString("N"));
                var socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={pty} tcp:127.0.0.1:{dev.Port}") { UseShellExecute = false });
                try
                {
                    // Waits up to 5 s (50 × 100 ms) for socat to create the link before the port
                    // is opened.
                    for (int i = 0; i < 50 && !File.Exists(pty); i++)
                        Thread.Sleep(100);
                    // A COM number reaches the device through its READER_COMn setting.
                    Environment.SetEnvironmentVariable("READER_COM7", pty);
                    var com = new CEldeniaComSerial(7u);
                    // The port is named from its number, whatever device path it really opens.
                    Assert.Equal("COM7", com.GetName());
                    Assert.Equal(1, com.IsConnected());
                    com.SetRxTimeout(3000);
                    var net = new CEldeniaNetwork(com);
                    var rdr = new CEldeniaHandReader(net, 1);

                    var st = new ELDENIA_STATUS();
                    Assert.Equal(1, rdr.CmdGetStatus(st));
                    // Bit 0x08 of sysStat1 is clear. When that bit is set in a status reply,
                    // LibScanResponse returns 0 in the frame tests.
                    Assert.Equal(0, st.sysStat1 & 0x08);
                    var set = new ELDENIA_TIME_DATE { year = 30, month = 6, day = 15, hour = 8, minute = 30, second = 0 };
                    Assert.Equal(1, rdr.CmdPutTime(set));
                    var td = new ELDENIA_TIME_DATE();
                    Assert.Equal(1, rdr.CmdGetTime(td));
                    var got = new DateTime(2000 + td.year, td.month, td.day, td.hour, td.minute, td.second);
                    // Allows up to 5 s for the clock to run and for the slower serial path between
                    // the put and the get.
                    Assert.InRange((got - new DateTime(2030, 6, 15, 8, 30, 0)).TotalSeconds, 0, 5);

                    net.Dispose();
                    com.Dispose();
                    // After Dispose, the port reports that it is no longer connected.
                    Assert.Equal(0, com.IsConnected());
                }
                finally
                {
                    // Runs even if an assertion fails, so the setting is cleared and socat is
                    // killed and waited for.
                    Environment.SetEnvironmentVariable("READER_COM7", null);
                    socat.Kill();
                    socat.WaitForExit();
                }
            }
        }

        [Fact]
        public void MissingSerialDeviceIsReportedThroughGetError()
        {
            var com = new CEldeniaComSerial(Path.Combine(Path.GetTempPath(), "no-such-tty-" + Guid.NewGuid().ToString("N")));
            Assert.Equal(0, com.IsConnected());
            // The failed open shows up only as IsConnected returning 0 and ELDENIA_ERROR_WINDOWS
            // from GetError, not as an exception.
            Assert.Equal(ELDENIA_ERROR.ELDENIA_ERROR_WINDOWS, com.GetError());
            // RTS cannot be applied on a port that is not open.
            Assert.Equal(0, com.EnableRS485(1));
            com.Dispose();
        }

        [Fact]
        public void ModemsOfTheSettingAreListedAndSelectedByName()
        {
            // Modem names are separated by semicolons and are listed in that order.
            Environment.SetEnvironmentVariable("READER_MODEMS", "Modem A;Modem B");
            var modem = new CEldeniaComModem("tests");
            try
            {
                Assert.Equal(2u, modem.GetNumModems());
                Assert.Equal("Modem A", modem.GetModemName(0));
                Assert.Equal("Modem B", modem.GetModemName(1));
                // An index past the list gives null.
                Assert.Null(modem.GetModemName(2));
                Assert.Equal(1, modem.Select("Modem B"));
                Assert.Equal("Modem B", modem.GetName());
                // A name must match a listed modem exactly: a prefix, an unknown name and an index
                // past the list are all refused.
                Assert.Equal(0, modem.Select("Modem"));
                Assert.Equal(0, modem.Select("Modem C"));
                Assert.Equal(0, modem.Select(2u));
                // Failed selections leave the earlier choice in place.
                Assert.Equal("Modem B", modem.GetName());
                Assert.Equal(1, modem.Select(0u));
                Assert.Equal("Modem A", modem.GetName());
            }
            finally
            {
                modem.Dispose();
                Environment.SetEnvironmentVariable("READER_MODEMS", null);
            }
        }

        [Fact]
        public void OpenLineAndCloseLine()
        {
            Environment.SetEnvironmentVariable("READER_MODEMS", "Modem A;Modem B");
            var modem = new CEldeniaComModem("tests");
            try
            {
                // A new modem object has no selection yet, so OpenLine without a name fails with
                // ELDENIA_ERROR_NOT_CONFIGURED.
                Assert.Equal(0, modem.OpenLine());
                Assert.Equal(ELDENIA_ERROR.ELDENIA_ERROR_NOT_CONFIGURED, modem.GetError());
                Assert.Equal(0, modem.OpenLine("Modem C"));
                // Opening by a listed name moves the state to OPEN. CloseLine moves it back to
                // IDLE.
                Assert.Equal(1, modem.OpenLine("Modem A"));
                Assert.Equal(CEldeniaComModem.STATE.OPEN, modem.GetConnectionState());
                Assert.Equal(1, modem.CloseLine());
                Assert.Equal(CEldeniaComModem.STATE.IDLE, modem.GetConnectionState());
                Assert.Equal(1, modem.OpenLine());                         // the selected modem again
            }
            finally
            {
                modem.Dispose();
                Environment.SetEnvironmentVariable("READER_MODEMS", null);
            }
            // Dispose leaves the modem in the IDLE state.
            Assert.Equal(CEldeniaComModem.STATE.IDLE, modem.GetConnectionState());
            modem.Dispose();                                           // a second Dispose frees nothing again
        }
    }
}
