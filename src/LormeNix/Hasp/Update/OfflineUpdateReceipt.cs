/*
 * Records the state of one key after an offline update: its mapping, a raw key snapshot, a key
 * hash and a creation time. It also carries version and expiration strings, which are filled only
 * through their properties. Every field is written as an XML element, so the receipt can be saved
 * and read back.
 */
using LormeNix.Hasp.Utils;
using System;
using System.Xml.Serialization;

namespace LormeNix.Hasp.Update
{
    [Serializable]
    public class OfflineUpdateReceipt
    {
        KeyUpdateMapping keyUpdateMapping;
        byte[] keySnapShot;
        string keyHash;
        string tcwVersion;
        string rcwVersion;
        string expiration;
        DateTime created;

        public OfflineUpdateReceipt()
        {
        }

        public OfflineUpdateReceipt(KeyUpdateMapping keyUpdateMapping, byte[] keySnapShot, string keyHash)
        {
            this.keyUpdateMapping = keyUpdateMapping;
            this.keySnapShot = keySnapShot;
            this.keyHash = keyHash;
            // Uses local time at construction. An instance built by XmlSerializer instead takes
            // the value stored in the Created element.
            this.created = DateTime.Now;
        }

        public string SuggestedFilename
        {
            // A mapping with license 42 gives "receipt-42", with no extension.
            get { return string.Format("receipt-{0}", keyUpdateMapping.KeyLicense); }
        }

        [XmlElement("Created")]
        public DateTime Created
        {
            get { return created; }
            set { this.created = value; }
        }
        

        [XmlElement("TcwVersion")]
        public string TcwVersion
        {
            get { return tcwVersion; }
            set { tcwVersion = value; }
        }

        [XmlElement("RcwVersion")]
        public string RcwVersion
        {
            get { return rcwVersion; }
            set { rcwVersion = value; }
        }

        [XmlElement("Expiration")]
        public string Expiration
        {
            get { return expiration; }
            set { expiration = value; }
        }
        

        [XmlElement("KeyUpdateMapping")]
        public KeyUpdateMapping KeyUpdateMapping
        {
            get { return keyUpdateMapping; }
            set { keyUpdateMapping = value; }
        }

        [XmlElement("KeyHash")]
        public string KeyHash
        {
            get { return keyHash; }
            set { keyHash = value; }
        }

        /// <summary>
        /// XmlSerializer writes byte arrays as base64 text.
        /// </summary>
        [XmlElement("KeySnapShot")]
        public byte[] KeySnapShot
        {
            get { return keySnapShot; }
            set { this.keySnapShot = value; }
        }
    }
}
