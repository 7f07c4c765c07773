/*
 * A property attribute that carries a set of view flags and, optionally, a display name. Because
 * it derives from CategoryAttribute, the property grid takes its category text from Name.
 */
using System;

namespace ObviVo
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyViewFormatAttribute : System.ComponentModel.CategoryAttribute
    {
        private string m_Name = null;
        private PropertyViewAttributeEnum.PropertyViewAttributes m_AtributeFlags;

        public string Name
        {
            get { return m_Name; }
        }

        public PropertyViewAttributeEnum.PropertyViewAttributes AttributeFlags
        {
            get { return m_AtributeFlags; }
        }

        public PropertyViewFormatAttribute(PropertyViewAttributeEnum.PropertyViewAttributes flags)
        {
            m_AtributeFlags = flags;
        }

        public PropertyViewFormatAttribute(PropertyViewAttributeEnum.PropertyViewAttributes flags, string name)
        {
            m_AtributeFlags = flags;
            m_Name = name;
        }

        /// <summary>
        /// Ignores the key it is given and returns Name, so the category shown is this attribute's
        /// name.
        /// </summary>
        protected override string GetLocalizedString(string value)
        {
            return m_Name;
        }
    }
}
