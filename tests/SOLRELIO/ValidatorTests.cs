// Tests of 002's input validators and of the value comparison they and the data items rest on.
using SOLRELIO.Common;
using SOLRELIO.Configuration;
using SOLRELIO.Core;
using SOLRELIO.Data;
using SOLRELIO.Validators;
using Xunit;

namespace ZALREVAN.Tests.SOLRELIO
{
    public class ValidatorTests
    {
        /// <summary>
        /// 50 lies in 0 to 100 and passes. 101 is above the maximum and is refused. Format
        /// validators take the format in the fourth column and leave max null.
        /// </summary>
        [Theory]
        [InlineData("IntRange", "0", "100", "50", true)]
        [InlineData("IntRange", "0", "100", "101", false)]
        [InlineData("FloatRange", "0", "1", "1.5", false)]
        [InlineData("FloatFormat", "3.2f", null, "12.345", false)]
        [InlineData("StringFormat", "numeric", null, "12a", false)]
        [InlineData("StringFormat", "alphabetic", null, "ab1", false)]
        public void ValidatorAcceptsOrRefusesInput(string validator, string formatOrMin, string max, string input, bool valid)
        {
            Validator v;
            // Range validators read min and max from a RangeValidatorDefinition. The others read
            // only a format.
            if (validator.EndsWith("Range"))
            {
                RangeValidatorDefinition range = new RangeValidatorDefinition { minValue = formatOrMin, maxValue = max };
                v = validator == "IntRange" ? (Validator)new IntRangeValidator() : new FloatRangeValidator();
                v.Definition = range;
            }
            else
            {
                v = validator == "FloatFormat" ? (Validator)new FloatFormatValidator() : new StringFormatValidator();
                v.Definition = new FormatValidatorDefinition { format = formatOrMin };
            }

            Assert.Equal(valid, v.isValid(input));
        }

        [Fact]
        public void ValidEditAfterAnInvalidOneIsNoLongerInvalid()
        {
            // A null resource provider is passed. Validation of an Int item must work without it.
            DataItem item = new DataItem(new VariableDefinition { Name = "Gain", DataType = "Int" }, ConfigurationTests.NewDevice(), null);
            // The starting device value is 5, set before the handler is attached so it is not
            // recorded.
            item.ForceSetDeviceValue((object)5);
            object seen = null;
            item.DeviceValueChanged += (s, e) => seen = item.DeviceValue;

            // "abc" is not an Int, so the edit is marked invalid.
            item.SetUserValue("abc");
            Assert.True(item.IsInvalidData);
            // A valid edit must clear the earlier invalid flag and error and leave the item in
            // Edit status.
            item.SetUserValue("7");

            Assert.False(item.IsInvalidData);
            Assert.Null(item.ValidationError);
            Assert.Equal(IOStatus.Edit, item.Status);

            // A later device value still raises DeviceValueChanged, and the handler sees the new
            // value 9.
            item.ForceSetDeviceValue((object)9);
            Assert.Equal(9, seen);
        }

        [Fact]
        public void DoubleValuesThatDifferPastTheFifthDecimalAreNotEqual()
        {
            // The values differ by 0.000003, in the sixth decimal, so the comparer must not call
            // them equal.
            Assert.NotEqual(0, new ValueComparer("Double").Comapre(1.000001, 1.000004));
        }

        [Theory]
        [InlineData("Float")]
        [InlineData("Double")]
        public void UnequalValuesCompareWithOppositeSignsEitherWay(string dataType)
        {
            ValueComparer comparer = new ValueComparer(dataType);
            // Comparing in the opposite order must negate the result: compare(2.5, 1.5) equals
            // -compare(1.5, 2.5).
            Assert.Equal(-comparer.Comapre(1.5, 2.5), comparer.Comapre(2.5, 1.5));
        }
    }
}
