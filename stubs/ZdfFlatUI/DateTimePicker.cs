// Stand-in for ZdfFlatUI's DateTimePicker: a text box showing Value as yyyy-MM-dd HH:mm:ss; text the
// user types that reads as a date and time becomes the new Value.
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZdfFlatUI
{
    public class DateTimePicker : ContentControl
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(DateTime), typeof(DateTimePicker),
            new FrameworkPropertyMetadata(DateTime.Now, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        private readonly TextBox box = new TextBox();
        private bool updating;

        public DateTimePicker()
        {
            box.Text = Value.ToString("yyyy-MM-dd HH:mm:ss");
            box.TextChanged += (s, e) =>
            {
                DateTime value;
                if (updating || !DateTime.TryParse(box.Text, out value)) return;
                updating = true;
                Value = value;
                updating = false;
            };
            Content = box;
        }

        public DateTime Value
        {
            get { return (DateTime)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (DateTimePicker)d;
            if (picker.updating) return;
            picker.updating = true;
            picker.box.Text = ((DateTime)e.NewValue).ToString("yyyy-MM-dd HH:mm:ss");
            picker.updating = false;
        }
    }
}
