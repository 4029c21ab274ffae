using System.Drawing;
using System.IO;
using Jalmevo.WELTERIX.DocEngine.Interaction.ProcessProgress;
using RalleTro.WELTERIX.DocEngine.QrCode;
using Xunit;
using ZXing;

namespace WELTERIX.DocEngine.Tests.Core
{
    public class QrCodeAndProgressTests
    {
        [Fact]
        public void QrCodeIsPngOrNullForEmptyText()
        {
            byte[] png = QrCodeGenerator.Create("ST00012|Name=ООО Тест");

            using (var bitmap = new Bitmap(new MemoryStream(png)))
            {
                Assert.Equal("ST00012|Name=ООО Тест", new BarcodeReader().Decode(bitmap).Text);
            }
            Assert.Null(QrCodeGenerator.Create(""));
        }

        [Fact]
        public void ProgressPartsAddUpOnParent()
        {
            var parent = new NullProcessProgress();
            var aggregator = new ProcessProgressAggregator(parent);
            var first = aggregator.CreateProgressPart(0.25);
            first.StepCount = 4;
            first.CompletedSteps = 4;
            Assert.Equal(2500, parent.CompletedSteps);
            var stepwise = aggregator.CreateProgressPart(0.25);
            stepwise.StepCount = 8;
            for (int step = 1; step <= 8; step++)
            {
                stepwise.CompletedSteps = step;
            }
            Assert.Equal(5000, parent.CompletedSteps);

            var equalParent = new NullProcessProgress();
            var equal = new EqualProcessProgressAggregator(equalParent, 2);
            var part = equal.CreateProgressPart();
            part.StepCount = 10;
            part.CompletedSteps = 10;
            equal.CreateProgressPart();
            Assert.Equal(5000, equalParent.CompletedSteps);
            Assert.Throws<System.InvalidOperationException>(() => equal.CreateProgressPart());
            Assert.Throws<System.ArgumentOutOfRangeException>(() => aggregator.CreateProgressPart(0.8));
        }
    }
}
