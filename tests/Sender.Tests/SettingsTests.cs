using System.IO;
using System.IO.Compression;
using DALTEDOR.Sender.Domain;
using DALTEDOR.Sender.Infra;
using Xunit;

namespace Sender.Tests
{
    /// <summary>
    /// The rules the start rests on: the XML repositories' errors, the encrypted connection string,
    /// the compression step of the send pipeline.
    /// </summary>
    public class SettingsTests
    {
        public SettingsTests()
        {
            TestEnvironment.Start();
        }

        [Fact]
        public void XmlRepositoriesSurfaceMissingAndBrokenFilesAndSettingsFallBackToDefaults()
        {
            var repository = new ErrorFileContentRepository();
            Assert.Throws<FileNotFoundException>(() => repository.LoadByFullPath(Path.Combine(Folders.ErrorFiles, "saknas.err")));
            var broken = Path.Combine(Folders.ErrorFiles, "trasig.err");
            File.WriteAllText(broken, "<ErrorFileContent><FileName>");
            Assert.Throws<System.InvalidOperationException>(() => repository.LoadByFullPath(broken));
            File.Delete(broken);

            var settingsFile = Path.Combine(Folders.Config, "SenderInstellningar.xml");
            File.WriteAllText(settingsFile, "inte xml");
            Globals.VisaGrundinstellningar = false;
            var settings = Globals.senderInstellningarRepository.Load();
            Assert.NotNull(settings);
            Assert.True(Globals.VisaGrundinstellningar);
            Assert.NotNull(Globals.senderInstellningarRepository.Load());
        }

        [Fact]
        public void ConnectionStringIsStoredEncryptedAndReadBack()
        {
            const string connectionString = "HostName=localhub;DeviceId=maskin-1;SharedAccessKey=a2V5";
            try
            {
                Assert.True(Globals.iotHubConnectionStringRepository.Set(connectionString));
                var stored = File.ReadAllText(Path.Combine(Folders.Config, "connstring.txt"));
                Assert.DoesNotContain("maskin-1", stored);
                Assert.Equal(connectionString, Globals.iotHubConnectionStringRepository.LoadAndDecrypt());
                Assert.Equal("maskin-1", IotHelper.GetDeviceId());
                Assert.False(Globals.iotHubConnectionStringRepository.Set("Error"));
            }
            finally
            {
                Globals.iotHubConnectionStringRepository.Reset();
            }
            Assert.Equal("", IotHelper.GetDeviceId());
        }

        [Fact]
        public void CompressionStepGzipsTheNextFileIntoSendCompressed()
        {
            var compressor = new FileCompressorAndDecompressor();
            Assert.False(compressor.IsThereSomethingToProcess());
            var file = Path.Combine(Folders.FullFolder(Enums.Filstatus.SendCompressable), "stock.hpr");
            File.WriteAllText(file, "<HarvestedProduction/>");
            Assert.True(compressor.IsThereSomethingToProcess());

            compressor.ProcessNextFile();

            Assert.False(File.Exists(file));
            var compressed = Path.Combine(Folders.FullFolder(Enums.Filstatus.SendCompressed), "stock.hpr.gz");
            using (var reader = new StreamReader(new GZipStream(File.OpenRead(compressed), CompressionMode.Decompress)))
            {
                Assert.Equal("<HarvestedProduction/>", reader.ReadToEnd());
            }
            Assert.Equal(Enums.Standards.StanForD2010, new ExtendedFileInfo(compressed).Standard);
            File.Delete(compressed);
        }
    }
}
