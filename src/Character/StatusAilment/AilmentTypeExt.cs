/*
 * Turns an AilmentType value into its display name by reading the AilmentAttribute on the matching
 * enum field through reflection, returning the first attribute's Name or, when the member has
 * none, the identifier itself.
 */
using System;
using System.Linq;

namespace Jalrebex.Character.StatusAilment
{
    static class AilmentTypeExt
    {
        /// <summary>
        /// ステータスの名称
        /// </summary>
        public static string AilmentName(this AilmentType value)
        {
            var fi = value.GetType().GetField(value.ToString());

            var attributes =
                (AilmentAttribute[])fi.GetCustomAttributes(
                    typeof(AilmentAttribute), false);

            if (attributes != null && attributes.Count() > 0)
            {
                return attributes.First().Name;
            }
            else
            {
                return value.ToString();
            }
        }
    }

}
