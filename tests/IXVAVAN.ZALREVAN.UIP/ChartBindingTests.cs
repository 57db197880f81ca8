// Tests of the plug-in's charts: every line series in the XAML of 001 is given points and binds
// properties its data class has (the charts themselves need WPF, which Mono lacks).
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using IXVAVAN.ZALREVAN.UIP;
using Xunit;

namespace ZALREVAN.Tests.UIP
{
    public class ChartBindingTests
    {
        [Theory]
        [InlineData("StepResponseControl.xaml", typeof(StepResponseData))]
        [InlineData("StepResponseTrend.xaml", typeof(StepResponseData))]
        [InlineData("ValveSignatureControl.xaml", typeof(ValveSignatureData))]
        [InlineData("ValveSignatureTrend.xaml", typeof(ValveSignatureData))]
        [InlineData("SpeedOverPositionControl.xaml", typeof(SpeedOverPositionData))]
        [InlineData("SpeedOverPositionTrend.xaml", typeof(SpeedOverPositionData))]
        public void EverySeriesBindsPointsOfItsDataClass(string xamlFile, Type dataType)
        {
            XElement[] series = XDocument.Load(SourceOf(xamlFile)).Descendants()
                .Where(E => E.Name.LocalName == "FastLineSeries").ToArray();

            Assert.NotEmpty(series);
            // A series without an ItemsSource attribute gets an empty string here, so it fails the
            // StartsWith check instead of passing a null to it.
            Assert.All(series, S => Assert.StartsWith("{Binding ", (string)S.Attribute("ItemsSource") ?? ""));
            // Any attribute of a series whose name ends in BindingPath must name a public property
            // of the data class, because GetProperty returns null for a missing one. The failure
            // message gives the file and the path.
            Assert.All(series.SelectMany(S => S.Attributes()).Where(A => A.Name.LocalName.EndsWith("BindingPath")),
                A => Assert.True(dataType.GetProperty(A.Value) != null, xamlFile + ": " + A.Value));
        }

        private static string SourceOf(string xamlFile, [CallerFilePath] string testFile = "")
        {
            // CallerFilePath fills testFile with this source file's path at compile time, so the
            // XAML is read from the source tree and not from the build output. For example,
            // tests/IXVAVAN.ZALREVAN.UIP goes up twice to the root and then down into
            // IXVAVAN.ZALREVAN.UIP/src.
            return Path.Combine(Path.GetDirectoryName(testFile), "..", "..", "IXVAVAN.ZALREVAN.UIP", "src", xamlFile);
        }
    }
}
