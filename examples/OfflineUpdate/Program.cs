/*
 * Builds an offline update that maps three customer keys to update id 77, serializes it to XML and
 * prints its suggested filename and the XML. The same serializer then reads that XML back as the
 * receiving side would. A receipt is built for the mapping of key id 2 and printed the same way.
 */
using LormeNix.Hasp.Update;
using LormeNix.Hasp.Utils;
using System;
using System.IO;
using System.Xml.Serialization;

namespace OfflineUpdate
{
    class Program
    {
        static void Main()
        {
            OfflineUpdateContent update = new OfflineUpdateContent("V2C-DATA", "New features for your keys", "receipts@example.org");
            string[] customers = { "ACME", "Globex", "Initech" };
            for (int i = 0; i < customers.Length; i++)
            {
                HWKeyCase key = new HWKeyCase();
                // Ids run 1 to 3 and licenses 1000 to 1002, so the lookup of id 2 below finds
                // Globex with license 1001.
                key.Id = i + 1;
                key.License = 1000 + i;
                key.Customer = customers[i];
                update.AddKeyMapping(key, 77);
            }

            XmlSerializer updateSerializer = new XmlSerializer(typeof(OfflineUpdateContent));
            StringWriter updateXml = new StringWriter();
            updateSerializer.Serialize(updateXml, update);
            Console.WriteLine(update.SuggestedFilename);
            Console.WriteLine(updateXml);

            // The text produced above is parsed again, so the receipt is built from the
            // round-tripped copy rather than the object built in memory.
            OfflineUpdateContent received = (OfflineUpdateContent)updateSerializer.Deserialize(new StringReader(updateXml.ToString()));
            OfflineUpdateReceipt receipt = new OfflineUpdateReceipt(received.GetKeyMapping(2), new byte[] { 1, 2, 3 }, "9F86D081");
            receipt.TcwVersion = "1.0";
            receipt.RcwVersion = "1.0";
            receipt.Expiration = "2027-12-31";

            Console.WriteLine();
            Console.WriteLine(receipt.SuggestedFilename);
            new XmlSerializer(typeof(OfflineUpdateReceipt)).Serialize(Console.Out, receipt);
            Console.WriteLine();
        }
    }
}
