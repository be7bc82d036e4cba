using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace OpenNETCF.Notification
{
    /// <summary>
    /// Static wrapper over the aygshell vibration functions; the private constructor blocks
    /// instances.
    /// </summary>
    public class Vibrate
    {
        /// <summary>
        /// Starts the vibration
        /// </summary>
        /// <param name="cvn">
        /// if pvn is NULL, the number of elements in the array pointed to by pvn.
        /// Else, 0 to stop current vibration, other value to use the 
        /// predefined vibration sound setting and the rest of the parameters 
        /// to control the length of the vibration.
        /// </param>
        /// <param name="pvn">
        /// If NULL use the predefined vibration sound setting and the rest 
        /// of the parameters to control the length of the vibration.
        /// Else a string of length cvn. See the following paragraph for its format.
        /// </param>
        /// <param name="fRepeat">
        /// If TRUE, the string contains the vibration and silence lengths 
        /// while repeat indicates whether the string should be repeated 
        /// after the last vibration-silence pair. When false, the vibration 
        /// is considered complete when the end of the string is reached or 
        /// one of the other end conditions occurs.
        /// </param>
        /// <param name="dwTimeout">
        /// If non-zero, specifies when the current vibration sound should 
        /// be stopped, even if it did not finish yet.
        /// </param>
        [DllImport("aygshell", EntryPoint = "Vibrate")]
        private static extern int VibratePlay(int cvn, IntPtr pvn, uint fRepeat, uint dwTimeout);

        /// <summary>
        /// Stops the vibration
        /// </summary>
        [DllImport("aygshell")]
        private static extern int VibrateStop();

        /// <summary>
        /// Returns whether amplitude and frequency control for the vibration 
        /// are supported.
        /// </summary>
        [DllImport("aygshell")]
        private static extern int VibrateGetDeviceCaps(Vibrate.VibrationCapabilities caps);

        public enum VibrationCapabilities
        {
            Amplitude = 0,
            Frequency = 1
        }

        private Vibrate()
        {
        }

        public static bool Play()
        {
            // Vibrates only when the device reports amplitude support above zero.
            if (GetDeviceCaps(VibrationCapabilities.Amplitude) > 0)
            {
                int result = VibratePlay(0, IntPtr.Zero, uint.MaxValue, uint.MaxValue);

                // A native result of 0 means success.
                if (result != 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Starts an open-ended vibration and lets a Forms timer stop it after iDuration
        /// milliseconds.
        /// </summary>
        public static void Play(int iDuration)
        {
            if (GetDeviceCaps(VibrationCapabilities.Amplitude) > 0)
            {
                // A Forms timer ticks on the UI thread, so the stop depends on a running message
                // loop.
                Timer _timer = new Timer();
                _timer.Interval = iDuration;
                _timer.Tick += new EventHandler(TimerTick);
                _timer.Enabled = true;
                VibratePlay(0, IntPtr.Zero, uint.MaxValue, uint.MaxValue);
            }
        }

        static void TimerTick(object sender, EventArgs e)
        {
            Timer _timer = (Timer)sender;
            // Disabled on the first tick so the stop happens once.
            _timer.Enabled = false;
            Stop();
        }

        /// <summary>
        /// Returns true only when the native call returns 0.
        /// </summary>
        public static bool Stop()
        {
            int result = VibrateStop();

            if (result != 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public static int GetDeviceCaps(VibrationCapabilities caps)
        {
            return VibrateGetDeviceCaps(caps);
        }
    }
}
