/*
 * These tests drive the static Splash calls and find the window through Application.OpenForms.
 * SplashProgress shows a single splash and then updates it, SplashOnTop switches TopMost and
 * SplashClose removes the window. Each test closes the splash again, in a finally block or by
 * checking SplashClose itself, so that the next test starts with no form open.
 */
using System.Linq;
using System.Windows.Forms;
using GalroFen;
using Xunit;

namespace SplashTests
{
    // Needs an X display (DISPLAY); the splash window runs on a thread of its own.
    public class SplashTests
    {
        static Form Window()
        {
            // SingleOrDefault gives null when no form is open and throws when there are two, so a
            // leftover splash from an earlier test makes this fail.
            return Application.OpenForms.Cast<Form>().SingleOrDefault();
        }

        [Fact]
        public void SplashProgressShowsTheSplashWithStepAndPercentage()
        {
            try
            {
                Assert.True(Splash.SplashProgress(1, 20));
                Form window = Window();
                Assert.True(window.Visible);
                Assert.True(Splash.SplashProgress(2, 60));
                // A second progress call must reuse the window it already opened rather than open
                // a new one.
                Assert.Same(window, Window());
                Assert.Equal(60, window.Controls.OfType<ProgressBar>().Single().Value);
                Assert.Contains("2", window.Controls.OfType<Label>().Single().Text);
            }
            finally
            {
                Splash.SplashClose();
            }
        }

        [Fact]
        public void SplashOnTopSetsTopMostOnlyWhenThereIsASplash()
        {
            // With no splash open yet, the call reports false.
            Assert.False(Splash.SplashOnTop(true));
            Splash.SplashProgress(1, 0);
            try
            {
                Assert.True(Splash.SplashOnTop(true));
                Assert.True(Window().TopMost);
                Assert.True(Splash.SplashOnTop(false));
                Assert.False(Window().TopMost);
            }
            finally
            {
                Splash.SplashClose();
            }
        }

        [Fact]
        public void SplashCloseClosesTheSplashAndReturnsFalseWithoutOne()
        {
            Splash.SplashProgress(1, 0);
            Assert.True(Splash.SplashClose());
            Assert.Null(Window());
            // A second close finds no window and returns false.
            Assert.False(Splash.SplashClose());
        }
    }
}
