/*
 * Three named vibration lengths, stored as the integers 500, 1000 and 1500.
 */
namespace TxtMan
{
    enum VibrateDuration
    {
        Short = 500,
        Medium = 1000,
        Long = 1500
    }
}
