/*
 * Each fact copies an example file from SendingTests under a unique name, cuts fields out of the
 * text, opens it with AbstractStanfordFile.CreateStanfordFile and checks both the return values
 * and the text written back to disk. The coordinate fact needs no file and builds Koordinater
 * directly. The constructor starts TestEnvironment before every fact, so copies land in its
 * DataFolder.
 */
using System;
using System.IO;
using System.Text;
using DALTEDOR.Sender.Domain;
using Xunit;

namespace Sender.Tests
{
    /// <summary>
    /// The send job's rules for completing and correcting a StanForD file, and its coordinate
    /// check, on example files with fields left out.
    /// </summary>
    [Collection("Sender XC")]
    public class CompletionTests
    {
        /// <summary>
        /// Examples are read and written with the same single-byte encoding, so characters outside
        /// ASCII keep their bytes through the copy and the edit.
        /// </summary>
        private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        public CompletionTests()
        {
            TestEnvironment.Start();
        }

        private static string Copy(string example, string name, Func<string, string> change)
        {
            // A six-character prefix cut from a new GUID keeps copies apart, so a fact never edits
            // the example itself or another fact's copy.
            var path = Path.Combine(TestEnvironment.DataFolder, Guid.NewGuid().ToString("N").Substring(0, 6) + "-" + name);
            File.WriteAllText(path, change(File.ReadAllText(SendingTests.Example(example), Latin1)), Latin1);
            return path;
        }

        [Fact]
        public void AMissingMachineNumberIsInsertedInVariableOrder()
        {
            // Removing "3 2 \n0~" drops variable 3 2 and its value, and the assertion below
            // expects Komplettera to put it back with 4242, right before variable 21 1.
            var path = Copy("exempel.pri", "utan-maskin.pri", text => text.Replace("3 2 \n0~", ""));
            using (var file = AbstractStanfordFile.CreateStanfordFile(path))
            {
                Assert.True(file.Komplettera());
            }

            // The file is read again after the using block, so the check sees what was written
            // when the file object was disposed.
            var completed = File.ReadAllText(path, Latin1);
            Assert.Contains("~3 2 \n4242~21 1 ", completed);
        }

        [Fact]
        public void ACorrectionWritesTheContractNumberInsideTheObjectAndReportsAFieldItCannotWrite()
        {
            var path = Copy("exempel.hpr", "utan-id.hpr", text => text
                .Replace("<ObjectUserID>7</ObjectUserID>", "")
                .Replace("<ObjectName>Exempelskiftet</ObjectName>", "")
                .Replace("<ContractNumber>12345679</ContractNumber>", ""));
            using (var file = AbstractStanfordFile.CreateStanfordFile(path))
            {
                // With only a contract number, Retta reports true and GetVonum then gives that
                // number back, though ContractNumber was cut from the copy.
                Assert.True(file.Retta("12345678"));
                Assert.Equal("12345678", file.GetVonum());
                // The same number together with an object user id gives false.
                Assert.False(file.Retta("12345678", "7"));
                // FormAtgardaFlera hands back "" for the id the file lacks.
                Assert.True(file.Retta("12345677", "", "1"));
                Assert.Equal("12345677", file.GetVonum());
            }
        }

        [Fact]
        public void StemCoordinatesWithSpaceAroundTheDigitsAreAccepted()
        {
            // The spaces around the digits must not fail the check, while a latitude of 5353 with
            // the same longitude must.
            var koordinater = new Koordinater { ParentExists = true, Latitude = " 6353", Longitude = "1530 " };
            Assert.True(new Koordinatvaliderare("pri", koordinater).StamkoordinatOK());
            Assert.False(new Koordinatvaliderare("pri", new Koordinater { ParentExists = true, Latitude = "5353", Longitude = "1530" }).StamkoordinatOK());
        }
    }
}
