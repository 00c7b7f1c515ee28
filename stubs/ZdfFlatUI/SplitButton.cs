// Stand-in for ZdfFlatUI's SplitButton: a button that drops down its ItemsSource as a menu; choosing an
// item raises ItemClick with the chosen item as NewValue.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ZdfFlatUI
{
    public class SplitButton : Button
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(IEnumerable), typeof(SplitButton));

        public static readonly RoutedEvent ItemClickEvent = EventManager.RegisterRoutedEvent(
            nameof(ItemClick), RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(SplitButton));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<object> ItemClick
        {
            add { AddHandler(ItemClickEvent, value); }
            remove { RemoveHandler(ItemClickEvent, value); }
        }

        protected override void OnClick()
        {
            base.OnClick();
            if (ItemsSource == null) return;
            var menu = new ContextMenu { PlacementTarget = this, Placement = PlacementMode.Bottom };
            foreach (var item in ItemsSource)
            {
                var menuItem = new MenuItem { Header = item };
                var value = item;
                menuItem.Click += (s, e) => RaiseEvent(new RoutedPropertyChangedEventArgs<object>(null, value, ItemClickEvent));
                menu.Items.Add(menuItem);
            }
            menu.IsOpen = true;
        }
    }
}
