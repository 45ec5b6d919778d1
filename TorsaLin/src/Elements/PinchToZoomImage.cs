/*
 * An image that zooms with a pinch and pans with a drag, but only on non-Android platforms, where
 * the constructor attaches both gesture recognizers. Both gestures set the anchor to the top-left
 * corner, so scaling grows right and down. Translation is then clamped between zero and the
 * negative overflow, which keeps the scaled image covering its own bounds. The offsets saved when
 * a gesture completes are where the next pan or pinch starts.
 */
using System;
using System.Linq;
using Xamarin.Forms;

namespace TorsaLin.Elements
{
	public class PinchToZoomImage : Image
	{
		private double _startScale;
		private double _currentScale;
		private double _xOffset;
		private double _yOffset;
		private double _startX;
		private double _startY;

		public PinchToZoomImage()
		{
			if (Device.RuntimePlatform != Device.Android)
			{
				var pinchGesture = new PinchGestureRecognizer();
				pinchGesture.PinchUpdated += OnPinchUpdated;
				GestureRecognizers.Add(pinchGesture);

				var panGesture = new PanGestureRecognizer();
				panGesture.PanUpdated += OnPanUpdated;
				GestureRecognizers.Add(panGesture);
			}
		}
		/// <summary>
		/// During a pan, the allowed shift equals the size the scaled image adds. At Scale 2 and
		/// Width 100, maxX is 100, so TranslationX stays within -100..0. The offset saved on
		/// completion is where the next pan starts.
		/// </summary>
		public void OnPanUpdated(object sender, PanUpdatedEventArgs e)
		{
			switch (e.StatusType)
			{
				case GestureStatus.Started:
					_startX = e.TotalX;
					_startY = e.TotalY;
					AnchorX = 0;
					AnchorY = 0;
					break;

				case GestureStatus.Running:
                    double maxX = (Scale * Width) - Width;
					TranslationX = Math.Min(0, Math.Max(-maxX, _xOffset + e.TotalX - _startX));
					double maxY = (Scale * Height) - Height;
					TranslationY = Math.Min(0, Math.Max(-maxY, _yOffset + e.TotalY - _startY));
                    break;

				case GestureStatus.Completed:
                    _xOffset = TranslationX;
                    _yOffset = TranslationY;
                    break;
			}
        }
        public void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {

            switch (e.Status)
            {
                case GestureStatus.Started:
                    _startScale = Scale;
                    AnchorX = 0;
                    AnchorY = 0;
                    break;
                case GestureStatus.Running:

                    // The scale grows by each update's change times the start scale and never
                    // drops below 1. With a start scale of 2 and an e.Scale of 1.05, it rises by
                    // 0.1.
                    _currentScale += (e.Scale - 1) * _startScale;
                    _currentScale = Math.Max(1, _currentScale);

                    // ScaleOrigin is given as a fraction of the view. These lines shift it by the
                    // current offset relative to the size, then divide by the start scale
                    // (deltaWidth is 1 / _startScale). The result is where the pinch falls on the
                    // unscaled image.
                    var renderedX = X + _xOffset;
                    var deltaX = renderedX / Width;
                    var deltaWidth = Width / (Width * _startScale);
                    var originX = (e.ScaleOrigin.X - deltaX) * deltaWidth;

                    var renderedY = Y + _yOffset;
                    var deltaY = renderedY / Height;
                    var deltaHeight = Height / (Height * _startScale);
                    var originY = (e.ScaleOrigin.Y - deltaY) * deltaHeight;

                    // The image moves by the origin's share of the growth since the pinch began,
                    // so the point under the fingers stays roughly fixed. It is then clamped to
                    // -Width*(scale-1)..0 so no empty edge shows.
                    var positionedX = _xOffset - (originX * Width) * (_currentScale - _startScale);
                    var positionedY = _yOffset - (originY * Height) * (_currentScale - _startScale);
                    TranslationX = Math.Min(0, Math.Max(positionedX, -Width * (_currentScale - 1)));
                    TranslationY = Math.Min(0, Math.Max(positionedY, -Height * (_currentScale - 1)));
                    
                    Scale = _currentScale;

                    break;
                case GestureStatus.Completed:
                    _xOffset = TranslationX;
                    _yOffset = TranslationY;
                    break;
            }
        }
    }
}
