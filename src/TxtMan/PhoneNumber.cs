/*
 * Reduces phone numbers to their digits, adjusts the area code part, and compares numbers by their
 * last seven digits.
 */
using System;
using System.Text;
using Microsoft.WindowsMobile.Status;
using OpenNETCF;

namespace TxtMan
{
    class PhoneNumber
    {
        /// <summary>
        /// Keeps only the digits 0-9, then goes by their count: 10 digits are returned as they are,
        /// 11 lose a leading 1, so "+1 (555) 123-4567" gives "5551234567", and 7 digits get the
        /// owner's area code in front.
        /// </summary>
        public static string NormalizePhoneNumber(string sNum)
        {
            string normalizedPhoneNumber;
            StringBuilder normalizedPhoneNumberBuilder = new StringBuilder();

            for (int iIndex = 0; iIndex < sNum.Length; iIndex++)
            {
                if (('0' <= sNum[iIndex]) && (sNum[iIndex] <= '9'))
                {
                    normalizedPhoneNumberBuilder.Append(sNum[iIndex]);
                }
            }

            normalizedPhoneNumber = normalizedPhoneNumberBuilder.ToString();

            switch (normalizedPhoneNumber.Length)
            {
                case 10:
                    return normalizedPhoneNumber;
                case 11:
                    if (normalizedPhoneNumber.Substring(0, 1) == "1")
                        return normalizedPhoneNumber.Substring(1);
                    return normalizedPhoneNumber;
                case 7:
                    // GetAreaCode gives an empty string unless the owner's number is exactly ten
                    // characters as stored.
                    return GetAreaCode(SystemState.OwnerPhoneNumber) + normalizedPhoneNumber;
                default:
                    return normalizedPhoneNumber;
            }
        }
        public static bool PhoneNumbersMatch(string s1, string s2)
        {
            string ss1 = NormalizePhoneNumber(s1);
            string ss2 = NormalizePhoneNumber(s2);

            // Compares the last seven digits, or the whole string when shorter, so "555-123-4567"
            // matches "123-4567".
            return ss1.Substring(Math.Max(0, ss1.Length - 7))
                == ss2.Substring(Math.Max(0, ss2.Length - 7));
        }

        public static string GetAreaCode(string sNum)
        {
            if (sNum != null && sNum.Length == 10)
            {
                return sNum.Substring(0, 3);
            }

            return "";
        }
    }
}
