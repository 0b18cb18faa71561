/*
 * A WPF user control that picks a colour from a hue strip, a saturation/value panel, and RGB and
 * HSV sliders. The shared state is three pixel positions: huePos, sampleX and sampleY. GetColor
 * turns them into a colour using the elements' current sizes. Mouse drags set those positions and
 * then call SetCurrentColor, which writes the colour to the preview, all six sliders and
 * SelectedColor, and raises OnColorChanged. Slider edits and outside SelectedColor changes run the
 * other way: they convert to HSV, compute new positions and re-enter the same path. blockUpdate
 * stops SetCurrentColor's own slider writes from looping back, and isLoaded holds off positioning
 * until the control has loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace PelveRo
{
    public partial class ColorPicker : UserControl
    {
        /// <summary>
        /// Its change callback repositions the markers, whether the colour comes from the CLR
        /// setter, a binding, a style or a SetValue call.
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register("SelectedColor", typeof(Color), typeof(ColorPicker), new PropertyMetadata(OnSelectedColorChanged));

        /// <summary>
        /// Its callback only repaints OriginalColorView and never moves the markers or sliders.
        /// </summary>
        public static readonly DependencyProperty OriginalColorProperty =
            DependencyProperty.Register("OriginalColor", typeof(Color), typeof(ColorPicker), new PropertyMetadata(OnOriginalColorChanged));

        /// <summary>
        /// Raised at the end of SetCurrentColor, after SelectedColor has been updated, whether the
        /// change came from a drag, a slider or a SelectedColor change.
        /// </summary>
        public event EventHandler OnColorChanged;

        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        public Color OriginalColor
        {
            get { return (Color)GetValue(OriginalColorProperty); }
            set { SetValue(OriginalColorProperty, value); }
        }

        static void OnSelectedColorChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var control = obj as ColorPicker;
            // Before Loaded the marker positions are not computed here. UserControl_Loaded applies
            // the SelectedColor value held at that point instead.
            if (control.isLoaded) control.UpdateCurrentColorFromColor((Color)args.NewValue);
        }

        static void OnOriginalColorChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var control = obj as ColorPicker;
            control.OriginalColorView.Fill = new SolidColorBrush((Color)args.NewValue);
        }

        public ColorPicker()
        {
            InitializeComponent();
        }

        private Color GetColor()
        {
            // Top of the panel is value 1 and bottom is 0, left is saturation 0 and right is 1.
            // For a 200x200 panel, sampleX 100 and sampleY 50 give saturation 0.5 and value 0.75,
            // and huePos 60 on a 240-high strip gives hue 90.
            double value = 1 - (sampleY / ColorPanel.ActualHeight);
            double saturation = sampleX / ColorPanel.ActualWidth;
            double hue = (huePos / HueLevel.ActualHeight) * 360;

            var hsv = new HSV(hue, saturation, value);
            return Tools.ToColor(hsv);
        }

        private void UpdateSatValSelection(bool setCurrentColor)
        {
            SelectorTranslate.X = sampleX - 5;
            SelectorTranslate.Y = sampleY - 5;

            // UpdateCurrentColorFromHSV passes false because UpdateHueSelection has already run
            // SetCurrentColor with these positions.
            if (setCurrentColor) SetCurrentColor(null);
        }

        /// <summary>
        /// While true, every slider ValueChanged handler returns at once, so SetCurrentColor's
        /// slider writes do not feed back into the markers.
        /// </summary>
        bool blockUpdate = false;
        private void SetCurrentColor(HSV? hsv)
        {
            blockUpdate = true;

            Color color = GetColor();
            SelectedColorView.Fill = new SolidColorBrush(color);
            sliderR.Value = color.R;
            sliderG.Value = color.G;
            sliderB.Value = color.B;
            // When a caller supplies the HSV, the HSV sliders show that requested value rather
            // than one derived again from the byte colour.
            if (hsv == null) hsv = Tools.ToHSV(color);
            sliderH.Value = hsv.Value.Hue;
            // The S and V sliders use a 0 to 100 scale, and their handlers divide by 100.
            sliderS.Value = hsv.Value.Saturation * 100;
            sliderV.Value = hsv.Value.Value * 100;

            // The change callback this fires moves nothing, because the colour is the one the
            // markers already give. SetCurrentValue keeps a binding on SelectedColor in place.
            SetCurrentValue(SelectedColorProperty, color);

            // Subscribers run before blockUpdate is cleared, so any slider changes they make are
            // ignored by the slider handlers.
            if (OnColorChanged != null) OnColorChanged(this, EventArgs.Empty);

            blockUpdate = false;
        }

        private void UpdateHueSelection(HSV? hsv)
        {
            // Unlike GetColor's 0 to 360 hue, this passes a 0 to 255 scale: huePos 120 on a
            // 240-high strip gives 127.5. The result fills the panel's base colour.
            double hue = (huePos / HueLevel.ActualHeight) * 255;

            Color color = Tools.GetColorFromPosition(hue);
            ColorPanel.Fill = new SolidColorBrush(color);
            HueSelectorTranslate.Y = huePos - 4;

            SetCurrentColor(hsv);

        
        }

        private void UpdateCurrentColorFromColor(Color color)
        {
            HSV hsv = Tools.ToHSV(color);
            UpdateCurrentColorFromHSV(hsv);
        }

        private void UpdateCurrentColorFromHSV(HSV hsv)
        {
            // The current marker positions are turned back into HSV so that a request that changes
            // nothing can be detected.
            HSV currHsv = Tools.ToHSV(GetColor());
            // Nothing is moved when the requested HSV matches the one the current marker positions
            // already give, once SetCurrentColor has filled the view the first time.
            if (hsv == currHsv && SelectedColorView.Fill != null) return;

            // This is the inverse of GetColor. HSV(180, 0.25, 0.6) with a 200x200 panel and a
            // 240-high strip gives huePos 120, sampleY 80 and sampleX 50.
            huePos = ((hsv.Hue / 360) * HueLevel.ActualHeight);
            sampleY = (1 - hsv.Value) * ColorPanel.ActualHeight;
            sampleX = hsv.Saturation * ColorPanel.ActualWidth;

            // The hue update runs SetCurrentColor once with the new positions, so the following
            // call only moves the saturation/value selector.
            UpdateHueSelection(hsv);
            UpdateSatValSelection(false);
        }

        /// <summary>
        /// Records whether CaptureMouse succeeded, and DragSliders checks this flag before
        /// sampleMouseCaptured.
        /// </summary>
        bool HueLevelMouseCaptured = false;
        private void HueLevel_MouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            HueLevelMouseCaptured = HueLevel.CaptureMouse();
            // X is passed as 0 because only the vertical position sets the hue.
            DragSliders(0, e.GetPosition(sender as FrameworkElement).Y);
        }

        private void HueLevel_MouseLeftButtonUp(object sender, MouseEventArgs e)
        {
            HueLevel.ReleaseMouseCapture();
            HueLevelMouseCaptured = false;
        }

        private void HueLevel_MouseMove(object sender, MouseEventArgs e)
        {
            // Unlike ColorPanel_MouseMove there is no check here, but DragSliders does nothing
            // unless a capture flag is set.
            DragSliders(0, e.GetPosition(sender as FrameworkElement).Y);
        }

        bool sampleMouseCaptured = false;
        private void ColorPanel_MouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            sampleMouseCaptured = ColorPanel.CaptureMouse();
            Point pos = e.GetPosition(sender as FrameworkElement);
            DragSliders(pos.X, pos.Y);
        }

        private void ColorPanel_MouseLeftButtonUp(object sender, MouseEventArgs e)
        {
            ColorPanel.ReleaseMouseCapture();
            sampleMouseCaptured = false;
        }

        private void ColorPanel_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves made without a press on the panel are ignored.
            if (!sampleMouseCaptured) return;
            Point pos = e.GetPosition(sender as FrameworkElement);
            DragSliders(pos.X, pos.Y);
        }

        double huePos = 0, sampleX = 0, sampleY = 0;

        /// <summary>
        /// Pointer coordinates are clamped to the element, so while captured, dragging outside pins
        /// the marker to an edge. On a 240-high strip, y = -12 gives 0 and y = 300 gives 240.
        /// </summary>
        private void DragSliders(double x, double y)
        {
            if (HueLevelMouseCaptured)
            {
                if (y < 0) huePos = 0;
                else if (y > HueLevel.ActualHeight) huePos = HueLevel.ActualHeight;
                else huePos = y;

                UpdateHueSelection(null);
                
            }
            else if (sampleMouseCaptured)
            {
                if (x < 0) sampleX = 0;
                else if (x > ColorPanel.ActualWidth) sampleX = ColorPanel.ActualWidth;
                else sampleX = x;

                if (y < 0) sampleY = 0;
                else if (y > ColorPanel.ActualHeight) sampleY = ColorPanel.ActualHeight;
                else sampleY = y;

                UpdateSatValSelection(true);
            }
        }

        private void sliderR_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (blockUpdate) return;
            // The byte casts drop any fraction: 127.9 becomes 127.
            UpdateCurrentColorFromColor(Color.FromArgb(255, (byte)sliderR.Value, (byte)sliderG.Value, (byte)sliderB.Value));
        }

        private void sliderG_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (blockUpdate) return;
            UpdateCurrentColorFromColor(Color.FromArgb(255, (byte)sliderR.Value, (byte)sliderG.Value, (byte)sliderB.Value));
        }

        private void sliderB_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (blockUpdate) return;
            UpdateCurrentColorFromColor(Color.FromArgb(255, (byte)sliderR.Value, (byte)sliderG.Value, (byte)sliderB.Value));
        }

        private void sliderH_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (blockUpdate) return;
            // All three HSV sliders are read together, so changing any one of them sends the full
            // HSV triple.
            UpdateCurrentColorFromHSV(new HSV(sliderH.Value, sliderS.Value / 100, sliderV.Value / 100));
        }

        private void sliderS_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (blockUpdate) return;
            UpdateCurrentColorFromHSV(new HSV(sliderH.Value, sliderS.Value / 100, sliderV.Value / 100));
        }

        private void sliderV_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (blockUpdate) return;
            UpdateCurrentColorFromHSV(new HSV(sliderH.Value, sliderS.Value / 100, sliderV.Value / 100));
        }

        bool isLoaded = false;
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Marker positions are pixel values, so after a resize they are rebuilt from the
            // colour held in the RGB sliders.
            if (!isLoaded) return;
            UpdateCurrentColorFromColor(Color.FromArgb(255, (byte)sliderR.Value, (byte)sliderG.Value, (byte)sliderB.Value));
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The flag is set first so that later SelectedColor changes also reposition the
            // markers.
            isLoaded = true;
            UpdateCurrentColorFromColor(this.SelectedColor);
        }

        private void text_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Pressing Enter moves keyboard focus from the sender to sliderR.
                sliderR.Focus();
            }
        }


    }
}
