// Stand-in for HandyControl's TimePicker: an editable list of times (every half hour) where the user
// types a time such as 08:05 or picks one; SelectedTime is that time today, or null when the text is no time.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace HandyControl.Controls
{
    public class TimePicker : ContentControl
    {
        public static readonly DependencyProperty SelectedTimeProperty = DependencyProperty.Register(
            nameof(SelectedTime), typeof(DateTime?), typeof(TimePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedTimeChanged));

        private readonly System.Windows.Controls.ComboBox box = new System.Windows.Controls.ComboBox { IsEditable = true };
        private bool updating;

        public TimePicker()
        {
            for (int m = 0; m < 24 * 60; m += 30)
            {
                box.Items.Add(string.Format("{0:00}:{1:00}", m / 60, m % 60));
            }
            DependencyPropertyDescriptor.FromProperty(System.Windows.Controls.ComboBox.TextProperty, typeof(System.Windows.Controls.ComboBox))
                .AddValueChanged(box, (s, e) => OnTextChanged());
            Content = box;
        }

        public DateTime? SelectedTime
        {
            get { return (DateTime?)GetValue(SelectedTimeProperty); }
            set { SetValue(SelectedTimeProperty, value); }
        }

        private static void OnSelectedTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (TimePicker)d;
            if (picker.updating) return;
            var time = (DateTime?)e.NewValue;
            picker.updating = true;
            picker.box.Text = time.HasValue ? time.Value.ToString("HH:mm") : "";
            picker.updating = false;
        }

        private void OnTextChanged()
        {
            if (updating) return;
            updating = true;
            TimeSpan time;
            if (TimeSpan.TryParse(box.Text, out time) && time >= TimeSpan.Zero && time < TimeSpan.FromDays(1))
                SelectedTime = DateTime.Today + time;
            else
                SelectedTime = null;
            updating = false;
        }
    }
}
