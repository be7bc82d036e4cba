/*
 * Checks how phone numbers are normalized by their digit count and when two numbers match.
 */
using Xunit;

namespace TxtMan.Tests
{
    public class PhoneNumberTests
    {
        [Theory]
        [InlineData("555.123.4567", "5551234567")]
        [InlineData("+1 (555) 123-4567", "5551234567")]
        [InlineData("25551234567", "25551234567")]
        [InlineData("123-4567", "5551234567")]
        [InlineData("12345", "12345")]
        public void NumbersAreShapedByLength(string sNum, string sNormalized)
        {
            // The stand-in phone's owner number, 5550001111, gives the area code 555.
            System.Environment.SetEnvironmentVariable("WM_DEVICE", Phone.sDevice);
            // Ten digits stay as they are, a leading 1 on eleven digits is dropped, other
            // eleven-digit numbers stay, seven digits get the area code and five stay.
            Assert.Equal(sNormalized, PhoneNumber.NormalizePhoneNumber(sNum));
        }

        [Fact]
        public void NumbersMatchOnTheirLastSevenDigits()
        {
            Assert.True(PhoneNumber.PhoneNumbersMatch("444-123-4567", "123-4567"));
            // A different last digit means no match.
            Assert.False(PhoneNumber.PhoneNumbersMatch("5551234567", "5551234568"));
        }
    }
}
