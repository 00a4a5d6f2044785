/*
 * Identifies a bean by type and numeric ID for equality; IsNew and IsModified are carried flags
 * outside equality, and hashing on ID alone stays consistent with Equals.
 */
using System;
using QuadaVan.Commons;

namespace QuadaVan.Models.Bean
{
    public class BeanKey
    {
        public Boolean IsNew { get; set; }
        public Boolean IsModified { get; set; }
        public long ID { get; set; }
        public EnumBeanType BeanType { get; set; }

        public override bool Equals(object obj)
        {
            BeanKey b = (BeanKey)obj;
            return BeanType == b.BeanType && ID == b.ID;
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }
    }
}
