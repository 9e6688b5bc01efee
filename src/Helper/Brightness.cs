/*
 * Drives the screen's hardware gamma ramp through GDI to dim the display and warm its colours.
 * GetColorBalance turns a kelvin temperature into per-channel factors. CreateGammaRamp turns those
 * factors and a brightness percentage into three 256-entry curves, and SetBrightness passes them
 * to SetDeviceGammaRamp. SetBrightnessToDefault writes a plain linear ramp instead. Every call
 * uses one screen device context, taken when the class is first used and held until releaseHDC, so
 * releaseHDC belongs after the last ramp call.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace EyeCareApp.Helper
{
    public static class Brightness
    {
        static Graphics gr = Graphics.FromHwnd(IntPtr.Zero);
        /// <summary>
        /// GetHdc locks the Graphics object's handle for the life of the class; it is given back
        /// only in releaseHDC.
        /// </summary>
        static int hdc = gr.GetHdc().ToInt32();

        [DllImport("gdi32.dll")]
        private static extern bool SetDeviceGammaRamp(int hdc, ref GammaRamp lpRamp);

        [DllImport("gdi32.dll")]
        private static unsafe extern Boolean GetDeviceGammaRamp(int hdc, void* ramp);

        public static void releaseHDC()
        {
            gr.ReleaseHdc();
            gr.Dispose();
        }

        /// <summary>
        /// Marshalled as three runs of 256 16-bit values in red, green, blue order, the layout
        /// SetDeviceGammaRamp reads; the field: target puts each size attribute on the
        /// auto-property's backing field.
        /// </summary>
        public struct GammaRamp
        {
            [field: MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public ushort[] Red { get; set; }
            [field: MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public ushort[] Green { get; set; }
            [field: MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public ushort[] Blue { get; set; }
        }

        private static ColorBalance GetColorBalance(ColorTemperature temperature)
        {
            // Each branch scales a 0–255 curve result down to a 0–1 factor, and red stays at 1 up
            // to 6600 K. Example: 6500 K gives red 1, green about 0.996 and blue about 0.980.
            return new ColorBalance(GetRed(), GetGreen(), GetBlue());

            double GetRed()
            {
                if (temperature.Value > 6600) return Math.Pow(temperature.Value / 100 - 60, -0.1332047592) * 329.698727446 / 255;
                else return 1;
            }

            double GetGreen()
            {
                if (temperature.Value > 6600) return Math.Pow(temperature.Value / 100 - 60, -0.0755148492) * 288.1221695283 / 255;
                else return (Math.Log(temperature.Value / 100) * 99.4708025861 - 161.1195681661) / 255;
            }

            double GetBlue()
            {
                if (temperature.Value >= 6600) return 1;
                // At 1900 K or below, blue is dropped entirely with a factor of 0.
                if (temperature.Value <= 1900) return 0;
                return (Math.Log(temperature.Value / 100 - 10) * 138.5177312231 - 305.0447927307) / 255;
            }
        }

        private static GammaRamp CreateGammaRamp(ColorBalance colorBalance,ushort brightness)
        {
            GammaRamp gammaRamp = new GammaRamp()
            {
                Red = new ushort[256],
                Green = new ushort[256],
                Blue = new ushort[256]
            };

            for (int i = 0; i < 256; i++)
            {
                // Each entry is (i/256) raised to 1/factor, spread over 0–65535 and then scaled by
                // the brightness percent. Example: with i = 128, factor 1 and brightness 100 the
                // entry is 32768, and brightness 50 gives 16384. A factor of 0 makes the exponent
                // infinite, so the channel falls to 0.
                double a = Math.Pow((float)i / 256, 1 / colorBalance.Red) * 65535 + 0.5f;
                a = a * (brightness / 100d);
                gammaRamp.Red[i] = (ushort)a;

                double b = Math.Pow((float)i / 256, 1 / colorBalance.Green) * 65535 + 0.5f;
                b = b * (brightness / 100d);
                gammaRamp.Green[i] = (ushort)b;

                double c = Math.Pow((float)i / 256, 1 / colorBalance.Blue) * 65535 + 0.5f;
                c = c * (brightness / 100d);
                gammaRamp.Blue[i] = (ushort)c;
            }

            return gammaRamp;
        }

        public static bool SetBrightness(ushort brightness,double colorTMP)
        {
            var gammaRamp = CreateGammaRamp(GetColorBalance(new ColorTemperature(colorTMP)), brightness);

            return SetDeviceGammaRamp(hdc, ref gammaRamp);
        }

        public static bool SetBrightnessToDefault()
        {
            var gammaRamp = new GammaRamp()
            {
                Red = new ushort[256],
                Green = new ushort[256],
                Blue = new ushort[256]
            };
            
            for (int i = 0; i < 256; i++)
            {
                // Identity ramp: each step of i maps to i * 256, so 255 gives 65280.
                gammaRamp.Red[i] = (ushort)(i * 256);
                gammaRamp.Green[i] = (ushort)(i * 256);
                gammaRamp.Blue[i] = (ushort)(i * 256);
            }

            return SetDeviceGammaRamp(hdc, ref gammaRamp);
        }
    }
}
