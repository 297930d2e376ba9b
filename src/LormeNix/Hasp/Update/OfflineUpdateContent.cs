/*
 * Bundles update content, a message and a receipt address with the list of key mappings that the
 * update targets, so they can be sent as XML. Mappings are added one per key with AddKeyMapping
 * and looked up by key id with GetKeyMapping. SuggestedFilename builds a name from the mappings'
 * licenses.
 */
using LormeNix.Hasp.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace LormeNix.Hasp.Update
{
    [Serializable]
    public class OfflineUpdateContent
    {
        List<KeyUpdateMapping> keyUpdateMappings;
        string updateMessage;
        string updateContent;
        String receiptAddress;

        /// <summary>
        /// Leaves the mapping list null, and XmlSerializer fills it through the KeyUpdateMappings
        /// property.
        /// </summary>
        public OfflineUpdateContent()
        {
        }

        public OfflineUpdateContent(string updateContent, String updateMessage, String receiptAddress)
        {
            this.keyUpdateMappings = new List<KeyUpdateMapping>();
            this.updateContent = updateContent;
            this.updateMessage = updateMessage;
            this.receiptAddress = receiptAddress;
        }

        public string SuggestedFilename
        {
            get
            {
                // Licenses are sorted in ascending order. For example, mappings with licenses 9, 3
                // and 7 give "Update-3;7;9". With seven mappings, only the lowest five are joined
                // and ";etc" is appended.
                List<int> licences = (from km in keyUpdateMappings select km.KeyLicense).OrderBy(v => v).ToList();

                if (licences.Count == 0)
                {
                    return "Update";
                }
                else if (licences.Count > 5)
                {
                    return "Update-" + string.Join(";", licences.Take(5)) + ";etc";
                }
                else
                {
                    return "Update-" + string.Join(";", licences);
                }
            }
        }

        /// <summary>
        /// Each call appends a new mapping, so adding the same key twice gives two mappings, and
        /// GetKeyMapping returns the first of them.
        /// </summary>
        public void AddKeyMapping(HWKeyCase keyInfo, long databaseId)
        {
            keyUpdateMappings.Add(new KeyUpdateMapping(keyInfo, databaseId));
        }

        [XmlElement("ReceiptAddress")]
        public string ReceiptAddress { get { return receiptAddress; } set { receiptAddress = value; } }

        [XmlElement("UpdateContent")]
        public string UpdateContent { get { return updateContent; } set { updateContent = value; } }

        [XmlElement("UpdateMessage")]
        public string UpdateMessage {  get { return updateMessage; } set { updateMessage = value; } }

        [XmlArray("KeyUpdateMappings")]
        [XmlArrayItem("KeyUpdateMapping")]
        public List<KeyUpdateMapping> KeyUpdateMappings
        {
            get { return keyUpdateMappings; }
            set { this.keyUpdateMappings = value; }
        }

        public KeyUpdateMapping GetKeyMapping(int dataBaseIdentity)
        {
            // A linear scan that returns the first mapping whose key case id matches, or null when
            // none does.
            foreach (KeyUpdateMapping key in keyUpdateMappings)
            {
                if (key.KeyCase.Id == dataBaseIdentity)
                {
                    return key;
                }
            }
            return null;
        }
    }
}
