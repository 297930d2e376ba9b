/*
 * Pairs a hardware key case with an update id and flattens the key's id, license and customer into
 * XML attributes, while the key case object itself is left out of the XML. When XmlSerializer
 * rebuilds an instance, the first key attribute setter it calls creates the key case, and the
 * other two fill in that same object.
 */
using LormeNix.Hasp.Utils;
using System;
using System.Xml.Serialization;

namespace LormeNix.Hasp.Update
{
    [Serializable]
    public class KeyUpdateMapping
    {
        HWKeyCase keyCase;
        long updateId;

        public KeyUpdateMapping()
        {
        }

        public KeyUpdateMapping(HWKeyCase keyCase, long updateId)
        {
            this.keyCase = keyCase;
            this.updateId = updateId;
        }

        /// <summary>
        /// Kept out of the XML, because its data travels through the three Key attributes below.
        /// </summary>
        [XmlIgnore]
        public HWKeyCase KeyCase
        {
            get { return keyCase; }
            set { keyCase = value; }
        }

        [XmlAttribute("KeyId")]
        public int KeyId
        {
            get { return keyCase.Id; }
            set
            {
                // XmlSerializer uses the parameterless constructor, so the key case is still null
                // when the first key attribute arrives.
                if (keyCase == null)
                {
                    keyCase = new HWKeyCase();
                }
                keyCase.Id = value;
            }
        }

        [XmlAttribute("KeyLicense")]
        public int KeyLicense
        {
            get { return keyCase.License; }
            set
            {
                if (keyCase == null)
                {
                    keyCase = new HWKeyCase();
                }
                keyCase.License = value;
            }
        }

        [XmlAttribute("KeyCustomer")]
        public string KeyCustomer
        {
            get { return keyCase.Customer; }
            set
            {
                if (keyCase == null)
                {
                    keyCase = new HWKeyCase();
                }
                keyCase.Customer = value;
            }
        }

        [XmlAttribute("UpdateId")]
        public long UpdateId
        {
            get { return updateId; }
            set { updateId = value; }
        }
    }
}
