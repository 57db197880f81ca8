// Tests of 002's value formatters and of reading texts from language files through ResourceProvider.
using System.Globalization;
using System.Threading;
using SOLRELIO.Localization;
using Xunit;

namespace ZALREVAN.Tests.SOLRELIO
{
    public class LocalizationTests
    {
        /// <summary>
        /// Date 86400 seconds is one day after 1996-01-01, giving 1996-01-02. A value of 0 gives
        /// "None" instead of a date.
        /// </summary>
        [Theory]
        [InlineData("Float", 1.23456f, "0.00", "1.23")]
        [InlineData("Float", 0.00004f, "0.00000", "0.00004")]
        [InlineData("Int", 42, "D4", "0042")]
        [InlineData("Hex", 255, "", "0xFF")]
        [InlineData("Date", 86400, "{0:yyyy-MM-dd}", "1996-01-02")]
        [InlineData("Date", 0, "{0:yyyy-MM-dd}", "None")]
        public void FormatterFormatsValue(string formatter, object value, string format, string expected)
        {
            // Any name other than Float, Int or Hex falls through to DateFormatter.
            string formatted =
                formatter == "Float" ? new FloatFormatter().Format(value, format) :
                formatter == "Int" ? new IntFormatter().Format(value, format) :
                formatter == "Hex" ? new HexaFormatter().Format(value, format) :
                new DateFormatter().Format(value, format);

            Assert.Equal(expected, formatted);
        }

        [Fact]
        public void FormatterGivesNoTextOfAnEarlierValueForText()
        {
            BurstTriggerUpdateRateFormatter burst = new BurstTriggerUpdateRateFormatter();
            // 32000 formats as 1.0. The expected text is built under the current culture, so the
            // decimal separator matches the formatter's own.
            Assert.Equal(1.0.ToString("0.000"), burst.Format("32000", null));
            // Non-numeric text gives an empty string, not the text of the previous value.
            Assert.Equal(string.Empty, burst.Format("abc", null));
            RetryTimeFormatter retry = new RetryTimeFormatter();
            // 100 gives 0.003125, that is 100 / 32000.
            Assert.Equal(0.003125.ToString(), retry.Format(100, null));
            Assert.Equal(string.Empty, retry.Format("abc", null));
            // For non-numeric text this formatter returns null instead of a string.
            Assert.Null(new MicroSecFormatter().Format("abc", "0.00"));
        }

        [Fact]
        public void IntegerTypeNamesConvertUnderTurkishCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under tr-TR, case conversion maps "i" and "I" to dotted and dotless forms, so type
            // names such as "UInt32" must still be matched.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
            try
            {
                object value;
                Assert.True(SystemLanguageConvertor.ConvertValueToNativeType("UInt32", "5", out value));
                // The result must be a boxed uint (5u), not an int.
                Assert.Equal(5u, value);
            }
            finally
            {
                // The thread culture is restored in finally, so later tests run under the original
                // culture.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ResourceProviderReadsTheLanguageFileAndSwitchesLanguage()
        {
            ResourceProvider provider = new ResourceProvider();
            // The package points at the test data folder, where the provider finds its language
            // files.
            provider.Package = ConfigurationTests.NewPackage();
            provider.SetCurrentUICulture("en-US");

            Assert.Equal("Open valve", provider.GetString("res_Open"));
            // A key with no text comes back as the key itself.
            Assert.Equal("res_Missing", provider.GetString("res_Missing"));
            // List markup is tidied the same way in either case.
            Assert.Equal("•  A\r\n\r\nNext", provider.GetString("res_Lower"));
            Assert.Equal(provider.GetString("res_Lower"), provider.GetString("res_Upper"));

            // Setting LanguageChange switches the texts to German for later calls.
            provider.LanguageChange = "de-DE";

            Assert.Equal("Ventil öffnen", provider.GetString("res_Open"));

            // SetCurrentUICulture switches back, so language changes work both ways.
            provider.SetCurrentUICulture("en-US");
            Assert.Equal("Open valve", provider.GetString("res_Open"));
        }
    }
}
