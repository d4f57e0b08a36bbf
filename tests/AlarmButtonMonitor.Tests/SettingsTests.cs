/*
 * Tests that the INI and XML setting managers write values to disk and return them when read back.
 * Each test runs in its own temporary folder with an "xml" subfolder: the constructor creates it
 * and Dispose deletes it with all contents. Small private subclasses reach the managers' base
 * constructors, and Values is the object the XML manager stores.
 */
using System;
using System.IO;
using CYSANIX.Settings;
using Xunit;

namespace AlarmButtonMonitor.Tests
{
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance per test, so every test gets a fresh folder.
        /// </summary>
        private readonly string Dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public SettingsTests() => Directory.CreateDirectory(Path.Combine(Dir, "xml"));

        public void Dispose() => Directory.Delete(Dir, true);

        private class Ini : IniSettingManager
        {
            /// <summary>
            /// Files are created as "settings.ini" directly in the given folder, the name checked
            /// below.
            /// </summary>
            public Ini(string path, bool encrypt) : base(path, "settings", encrypt) { }
        }

        private class Xml : XmlSettingManager
        {
            public Xml(string path) : base(path) { }
        }

        /// <summary>
        /// Public, with public fields, so the XML manager can store and rebuild it.
        /// </summary>
        public class Values
        {
            public string Host;
            public int Port;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void IniTypedValuesReadBack(bool encrypt)
        {
            var ini = new Ini(Dir, encrypt);
            ini.SetString("ServerHost", "127.0.0.1");
            ini.SetInt("Port", 12500);
            ini.SetDouble("Lat", 45.5);
            ini.SetBool("Sound", true);
            ini.SetString("Note", new string('x', 300));

            // A second instance proves the values come from the file, not from memory.
            ini = new Ini(Dir, encrypt);
            Assert.Equal("127.0.0.1", ini.GetString("ServerHost"));
            Assert.Equal(12500, ini.GetInt("Port", 0));
            Assert.Equal(45.5, ini.GetDouble("Lat", 0));
            Assert.True(ini.GetBool("Sound", false));
            // A key never written returns the supplied default.
            Assert.Equal("none", ini.GetString("Key", "none"));
            Assert.Equal(new string('x', 300), ini.GetString("Note"));
            // The plain value text must appear only when encryption is off.
            Assert.Equal(!encrypt, File.ReadAllText(Path.Combine(Dir, "settings.ini")).Contains("=127.0.0.1"));
        }

        [Fact]
        public void IniKeyAndSectionDelete()
        {
            var ini = new Ini(Dir, false);
            ini.SetString("ServerHost", "127.0.0.1");
            ini.SetString("Key", "abc");
            ini.SetInt("Port", 12500);

            // SetString keys live in section "String", so deleting there leaves others untouched.
            ini.DeleteKey("String", "Key");
            Assert.False(ini.KeyExists("String", "Key"));
            Assert.Equal("127.0.0.1", ini.GetString("ServerHost"));

            // Port stays readable, so SetInt stores outside section "String".
            ini.DeleteSection("String");
            Assert.False(ini.KeyExists("String", "ServerHost"));
            Assert.Equal(12500, ini.GetInt("Port", 0));
        }

        [Fact]
        public void XmlWrittenAndReadBack()
        {
            var xml = new Xml(Path.Combine(Dir, "xml"));
            object result = null;
            // Nothing has been written yet, so the read reports failure.
            Assert.False(xml.ReadSetting<Values>("client", ref result));

            xml.WriteSetting("client", new Values { Host = "127.0.0.1", Port = 12500 });
            Assert.True(xml.ReadSetting<Values>("client", ref result));
            Assert.Equal(12500, ((Values)result).Port);

            // a broken file is refused and left free to be written again
            File.WriteAllText(Path.Combine(Dir, "xml") + "\\client.xml", "<Values><Port>");
            Assert.False(xml.ReadSetting<Values>("client", ref result));
            // Passing without an exception shows a failed read does not block the next write.
            xml.WriteSetting("client", new Values { Port = 12501 });
        }
    }
}
