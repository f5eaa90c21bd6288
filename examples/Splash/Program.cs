/*
 * Drives the splash screen through four progress steps at 25, 50, 75 and 100 percent, pausing
 * between them, and prints what each call returns.
 */
using System;
using System.Threading;
using GalroFen;

namespace SplashExample
{
    class Program
    {
        // Usage: Splash.Example.exe [milliseconds per step (default 1000)]
        static void Main(string[] args)
        {
            int pause = args.Length > 0 ? int.Parse(args[0]) : 1000;
            Console.WriteLine("SplashOnTop(true): " + Splash.SplashOnTop(true));
            for (int step = 1; step <= 4; step++)
            {
                Console.WriteLine("SplashProgress(" + step + ", " + step * 25 + "): " + Splash.SplashProgress(step, step * 25));
                if (step == 1)
                {
                    // Called again after the first step, to print what a repeated call returns.
                    Console.WriteLine("SplashOnTop(true): " + Splash.SplashOnTop(true));
                }
                Thread.Sleep(pause);
            }
            Console.WriteLine("SplashClose(): " + Splash.SplashClose());
            // Closing twice shows what a repeated close returns.
            Console.WriteLine("SplashClose(): " + Splash.SplashClose());
        }
    }
}
