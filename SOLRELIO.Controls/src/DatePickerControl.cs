/*
 * A date picker that, after each render, reads the base DatePicker's private _textBox field by
 * reflection and exposes it through the public TextBox field. It then sets that text box's
 * non-public Watermark to an empty string so that no placeholder shows. If either member is not
 * found, nothing changes, and exceptions are logged instead of breaking rendering.
 */
using System;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
#pragma warning disable 1591
namespace SOLRELIO.Controls
{
    public class DatePickerControl : DatePicker
    {
        /// <summary>
        /// This field is null until the first render, and DateControl reads it to recolour the text
        /// box.
        /// </summary>
        public System.Windows.Controls.Primitives.DatePickerTextBox TextBox;
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            //Reflection is used in order to change the Water Mark as Blank.
            //Setting null or empty value are building default dd/mm/yy.
            try
            {
                FieldInfo fiTextBox = typeof(DatePicker).GetField("_textBox", BindingFlags.Instance | BindingFlags.NonPublic);
                if (fiTextBox != null)
                {
                    TextBox = (DatePickerTextBox)fiTextBox.GetValue(this);

                    PropertyInfo pi = typeof(DatePickerTextBox).GetProperty("Watermark", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (pi != null)
                    {
                        pi.SetValue(TextBox, "", null);
                    }
                }

            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Assert(false, ex.Message);
                Log.Error("Exception Captured", ex);
            }

        }
    }
}
