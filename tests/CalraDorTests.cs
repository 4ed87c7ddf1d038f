using CalraDor;
using Xunit;

namespace Tests
{
    public class CalraDorTests
    {
        [Fact]
        public void LogViewerStart_StyleFormHandsItsGrayStyleToDisplay()
        {
            Style before = Display.CurrentStyle;
            try
            {
                // As the log viewer starts (LogViewer.cs): a StyleForm only to take its gray skin.
                StyleForm m = new StyleForm();
                Style gray = m.StyleGray;
                Display.CurrentStyle = gray;
                m.Dispose();

                Assert.NotNull(gray);
                Assert.Same(gray, Display.CurrentStyle);
                Assert.Equal(gray.ColorActiveBack, Display.ColorActiveBack);
            }
            finally
            {
                Display.CurrentStyle = before;
            }
        }
    }
}
