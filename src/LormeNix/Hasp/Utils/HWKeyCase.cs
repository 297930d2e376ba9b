/*
 * A mutable record of a hardware key's id, license and customer. Its public parameterless
 * constructor and read-write properties let XmlSerializer and callers fill it one field at a time.
 */
using System;

namespace LormeNix.Hasp.Utils
{
    [Serializable]
    public class HWKeyCase
    {
        int id;
        int license;
        string customer;

        public HWKeyCase()
        {
        }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public int License
        {
            get { return license; }
            set { license = value; }
        }

        public string Customer
        {
            get { return customer; }
            set { customer = value; }
        }
    }
}
