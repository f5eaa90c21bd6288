/*
 * Exposes three Module1 splash calls as static methods, each turning the integer it returns into a
 * Boolean where nonzero means true.
 */
using System;
using System.Runtime.InteropServices;

namespace GalroFen
{
    public struct Splash
    {
        /// <summary>
        /// U1 marshals the Boolean as a single byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean SplashClose()
        {
            return Module1.SplashClose() != 0;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean SplashProgress(int nStepId, int nPercentage)
        {
            return Module1.SplashProgress(nStepId, nPercentage) != 0;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean SplashOnTop([MarshalAs(UnmanagedType.U1)] Boolean onTop)
        {
            // The callee takes an int, so onTop is passed as 1 or 0.
            return Module1.SplashOnTop(onTop ? 1 : 0) != 0;
        }
    }
}
