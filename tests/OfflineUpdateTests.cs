/*
 * Round-trips OfflineUpdateContent and OfflineUpdateReceipt through XmlSerializer with generic
 * Write and Read helpers. The tests check the kept values, the suggested filename rules and
 * key-mapping lookup. Update gives the key at position i id 100+i, customer "Customer i" and
 * update id 500+i, so expected values follow from position.
 */
using LormeNix.Hasp.Update;
using LormeNix.Hasp.Utils;
using System;
using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace Tests
{
    public class OfflineUpdateTests
    {
        /// <summary>
        /// Passing Write's output to Read mimics a file sent and received as text.
        /// </summary>
        static string Write<T>(T value)
        {
            StringWriter writer = new StringWriter();
            new XmlSerializer(typeof(T)).Serialize(writer, value);
            return writer.ToString();
        }

        static T Read<T>(string xml)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
        }

        static HWKeyCase Key(int id, int license, string customer)
        {
            HWKeyCase key = new HWKeyCase();
            key.Id = id;
            key.License = license;
            key.Customer = customer;
            return key;
        }

        /// <summary>
        /// Example: Update(12, 7) maps key 100 with license 12 to update 500, and key 101 with
        /// license 7 to update 501.
        /// </summary>
        static OfflineUpdateContent Update(params int[] licences)
        {
            OfflineUpdateContent update = new OfflineUpdateContent("V2C-DATA", "Please update", "receipts@example.org");
            for (int i = 0; i < licences.Length; i++)
            {
                update.AddKeyMapping(Key(100 + i, licences[i], "Customer " + i), 500 + i);
            }
            return update;
        }

        [Fact]
        public void UpdateIsWrittenAndReadBack()
        {
            string xml = Write(Update(12, 7));
            // Each mapping is expected as one KeyUpdateMapping element with attributes, kept in
            // the order AddKeyMapping was called.
            Assert.Contains("<KeyUpdateMapping KeyId=\"100\" KeyLicense=\"12\" KeyCustomer=\"Customer 0\" UpdateId=\"500\" />", xml);

            OfflineUpdateContent read = Read<OfflineUpdateContent>(xml);
            Assert.Equal("V2C-DATA", read.UpdateContent);
            Assert.Equal("Please update", read.UpdateMessage);
            Assert.Equal("receipts@example.org", read.ReceiptAddress);
            Assert.Equal(2, read.KeyUpdateMappings.Count);
            KeyUpdateMapping second = read.KeyUpdateMappings[1];
            Assert.Equal(101, second.KeyId);
            Assert.Equal(7, second.KeyLicense);
            Assert.Equal("Customer 1", second.KeyCustomer);
            Assert.Equal(501, second.UpdateId);
        }

        [Fact]
        public void SuggestedFilenameSortsAndShortensLicences()
        {
            // Licenses are expected sorted ascending and joined by ';' after "Update-". With no
            // keys the name is just "Update". With six licenses, 6 to 1 sort to 1 to 6, only the
            // lowest five are kept, and "etc" is added.
            Assert.Equal("Update-7;12;30", Update(12, 7, 30).SuggestedFilename);
            Assert.Equal("Update", Update().SuggestedFilename);
            Assert.Equal("Update-1;2;3;4;5;etc", Update(6, 5, 4, 3, 2, 1).SuggestedFilename);
        }

        [Fact]
        public void KeyMappingIsFoundByKeyCaseIdInUpdateReadBack()
        {
            OfflineUpdateContent read = Read<OfflineUpdateContent>(Write(Update(12, 7, 30)));
            // Update(12, 7, 30) gives the third key id 102 with license 30. The value 502 is only
            // an update id, so the lookup by key id is expected to find nothing.
            Assert.Equal(30, read.GetKeyMapping(102).KeyLicense);
            Assert.Null(read.GetKeyMapping(502));
        }

        [Fact]
        public void ReceiptIsWrittenAndReadBack()
        {
            // The 254 byte checks that values above 127 survive the round trip.
            OfflineUpdateReceipt receipt = new OfflineUpdateReceipt(new KeyUpdateMapping(Key(3, 42, "ACME"), 9), new byte[] { 0, 1, 254 }, "ABCDEF");
            receipt.TcwVersion = "1.2";
            receipt.RcwVersion = "3.4";
            receipt.Expiration = "2027-01-31";

            OfflineUpdateReceipt read = Read<OfflineUpdateReceipt>(Write(receipt));
            Assert.Equal(new byte[] { 0, 1, 254 }, read.KeySnapShot);
            Assert.Equal("ABCDEF", read.KeyHash);
            Assert.Equal("1.2", read.TcwVersion);
            Assert.Equal("3.4", read.RcwVersion);
            Assert.Equal("2027-01-31", read.Expiration);
            // Created is set when the receipt is built and must come back unchanged from the XML.
            Assert.Equal(receipt.Created, read.Created);
            Assert.Equal(3, read.KeyUpdateMapping.KeyId);
            Assert.Equal("ACME", read.KeyUpdateMapping.KeyCustomer);
            Assert.Equal(9, read.KeyUpdateMapping.UpdateId);
            // The receipt filename is expected to be "receipt-" plus the key license, here 42.
            Assert.Equal("receipt-42", read.SuggestedFilename);
        }
    }
}
