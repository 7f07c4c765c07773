using System;

namespace ObviVo
{
    public static class PropertyViewAttributeEnum
    {
        /// <summary>
        /// How a property is shown in a property view.
        /// </summary>
        [Flags]
        public enum PropertyViewAttributes
        {
            None = 0
        }
    }
}
