/*
 * Tutorial transition overlay that stays inactive until a StartTutorialFadeToBlackEvent arrives
 * through the static EventsManager. With animation enabled, the handler captures the main camera's
 * view, shrinks it to a quarter of the screen's width and height, box-blurs it and shows it in an
 * Image. It then spawns a looping animation, plays the appear tween and starts a timer. The
 * overlay hides when that timer expires or when an interstitial widget is displayed while it is
 * active; hiding sends OnTutorialFadeToBlackEndedEvent and plays the disappear tween, whose
 * completion destroys the object. OnDestroy unregisters both listeners and frees the captured
 * sprite and its texture.
 */
using System;
using System.Collections;
using PELSALIA.Millennium;
using PELSALIA.MoonshotsShared;
using ElroRia.Moonshots.Millenium.Payments.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Vector2 = UnityEngine.Vector2;

namespace ElroRia.Millenium.Scripts.Tutorials.Widgets
{
    public class TutorialFadeToBlackController : MonoBehaviour
    {
        private const float DEFAULT_SECONDS_TO_WAIT = 1.5f;

        [SerializeField]
        private TweenerMoonshots _appearTweener;
        [SerializeField]
        private TweenerMoonshots _disappearTweener;
        
        [SerializeField]
        private GameObject _loopingAnimationPrefab;
        [SerializeField]
        private Image _imageToDraw;

        /// <summary>
        /// Seconds the overlay stays up before hiding itself, unless an interstitial widget appears
        /// first; WaitForSeconds counts them in scaled game time.
        /// </summary>
        [SerializeField]
        private float _maximumWaitSeconds = DEFAULT_SECONDS_TO_WAIT;

        /// <summary>
        /// Each pass is one horizontal plus one vertical box blur; with the default radius of 4 the
        /// window spans 4*2+1 = 9 pixels.
        /// </summary>
        [SerializeField]
        private int _blurPasses = 2;
        [SerializeField]
        private int _blurRadius = 4;
        
        /// <summary>
        /// When false, the start event shows nothing and at once reports the fade as ended.
        /// </summary>
        [SerializeField]
        private bool _shouldAnimateTransition = true;

        private GameObject _loopingAnimationInstance;
        /// <summary>
        /// Used only as a flag that the timer coroutine is pending; StopFadingCoroutine checks and
        /// clears it.
        /// </summary>
        private Coroutine _coroutine;
        /// <summary>
        /// Owned by this component; DestroySnapshot frees both it and its texture.
        /// </summary>
        private Sprite _snapshotSprite;

        private void Awake()
        {
            // Starts hidden; the listeners below are registered with the static EventsManager, so
            // they still fire while the object is inactive.
            gameObject.SetActive(false);
            EventsManager.AddListener<StartTutorialFadeToBlackEvent>(StartTutorialFadeToBlackEventReceived);
            EventsManager.AddListener<OnInterstitialWidgetDisplayedEvent>(OnInterstitialWidgetDisplayedEventReceived);
        }

        private void OnInterstitialWidgetDisplayedEventReceived(OnInterstitialWidgetDisplayedEvent eventData)
        {
            // Ignores interstitials while no fade is showing, so the ended event is not sent
            // without a preceding start.
            if (gameObject.activeSelf == false)
            {
                return;
            }

            HideFadeToBlackScreen();
        }
        
        private void HideFadeToBlackScreen()
        {
            StopFadingCoroutine();

            if (_shouldAnimateTransition == true)
            {
                // Stops the appear tween so it cannot keep animating against the disappear tween.
                _appearTweener.Stop();
                _disappearTweener.Play(OnFadeToBlackDisappeared);
            }

            // Sent on both paths, including when animation is disabled and nothing was shown.
            EventsManager.SendEvent<OnTutorialFadeToBlackEndedEvent>(null);
        }

        private void StopFadingCoroutine()
        {
            if (_coroutine != null)
            {
                // Stops every coroutine on this behaviour, not just _coroutine; the timer is the
                // only coroutine this class starts.
                StopAllCoroutines();
                _coroutine = null;
            }
        }

        /// <summary>
        /// Tweener has animated-away, destroy self.
        /// </summary>
        private void OnFadeToBlackDisappeared()
        {
            StopFadingCoroutine();
            Destroy(_loopingAnimationInstance);
            // Destroying the object runs OnDestroy, which removes the listeners and frees the
            // snapshot.
            Destroy(gameObject);
        }

        /// <summary>
        /// Remove event handler when destroyed.
        /// </summary>
        private void OnDestroy()
        {
            EventsManager.RemoveListener<StartTutorialFadeToBlackEvent>(StartTutorialFadeToBlackEventReceived);
            EventsManager.RemoveListener<OnInterstitialWidgetDisplayedEvent>(OnInterstitialWidgetDisplayedEventReceived);
            // Releases the captured texture even when the object is destroyed before the disappear
            // tween finishes.
            DestroySnapshot();
        }

        private void DestroySnapshot()
        {
            if (_snapshotSprite != null)
            {
                // The texture and the sprite made from it are separate objects, so each is
                // destroyed.
                Destroy(_snapshotSprite.texture);
                Destroy(_snapshotSprite);
                _snapshotSprite = null;
            }
        }

        private void StartTutorialFadeToBlackEventReceived(StartTutorialFadeToBlackEvent eventData)
        {
            if (_shouldAnimateTransition == false)
            {
                // No overlay is shown; this only stops any pending timer and sends the ended event
                // right away, so listeners are not left waiting.
                HideFadeToBlackScreen();
                return;
            }

            Camera mainCamera = Camera.main;
            // Without a main camera no capture is taken, and the Image keeps whatever sprite and
            // color it already had.
            if (mainCamera != null)
            {
                try
                {
                    Texture2D screenShotTexture = RenderScreenShot(mainCamera);
                    // A white tint shows the capture's colors unchanged; if the capture throws,
                    // the catch below switches to a black tint instead.
                    _imageToDraw.color = Color.white;
                    // Frees the previous capture, if any, before replacing it, so repeated start
                    // events do not pile up textures.
                    DestroySnapshot();
                    // The sprite covers the whole texture and has a centered pivot.
                    _snapshotSprite = Sprite.Create(screenShotTexture, new Rect(0f, 0f, screenShotTexture.width, screenShotTexture.height), new Vector2(0.5f, 0.5f));
                    _imageToDraw.sprite = _snapshotSprite;
                }
                catch (Exception)
                {
                    _imageToDraw.color = Color.black;
                }
            }

            // Parented under this object, so it appears and disappears together with the overlay.
            _loopingAnimationInstance = Instantiate(_loopingAnimationPrefab, transform);
            
            // Activation must come before StartCoroutine, because Unity will not start coroutines
            // on an inactive object.
            gameObject.SetActive(true);
            _appearTweener.Play();

            _coroutine = StartCoroutine(WaitForGivenSeconds());
        }

        private Texture2D RenderScreenShot(Camera currentCamera)
        {
            // Full screen size with a 24-bit depth buffer; the readback texture is RGB24, so alpha
            // is dropped.
            RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 24);
            Texture2D screenShotTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

            // Render the camera's view.
            RenderTexture originalRT = currentCamera.targetTexture;
            // Rendering into rt captures a frame without drawing to the screen; the original
            // target is restored right after, so the camera keeps drawing where it did before.
            currentCamera.targetTexture = rt;
            currentCamera.Render();
            currentCamera.targetTexture = originalRT;

            // mark the render texture as the one to read from
            RenderTexture.active = rt;

            // Make a new texture and read the active Render Texture into it.
            Rect windowRect = new Rect(0f, 0f, Screen.width, Screen.height);
            // ReadPixels copies from RenderTexture.active into the texture's CPU-side pixels; they
            // reach the GPU only through the later Apply calls.
            screenShotTexture.ReadPixels(windowRect, 0, 0, false);

            // mark the actual Unity screen as the one to render stuff to
            RenderTexture.active = null;
            
            // Destroy the now unused render texture.
            Destroy(rt);
            
            // Downscale texture.
            TextureScaler.Scale(screenShotTexture, Screen.width / 4, Screen.height / 4, FilterMode.Bilinear);

            // Apply blur effect.
            LinearBlur linearBlur = new LinearBlur();
            // Scale has resized the texture in place using integer division, e.g. a 1920x1080
            // screen gives 480x270. Blur returns a different texture when passes are above zero,
            // so the downscaled one is destroyed; with zero passes it returns this same object,
            // which must be kept.
            Texture2D downscaledTexture = screenShotTexture;
            screenShotTexture = linearBlur.Blur(screenShotTexture, _blurRadius, _blurPasses);
            if (screenShotTexture != downscaledTexture)
            {
                Destroy(downscaledTexture);
            }
            // Uploads the blurred pixels, written with SetPixel, to the GPU before the sprite uses
            // the texture.
            screenShotTexture.Apply();

            return screenShotTexture;
        }

        private IEnumerator WaitForGivenSeconds()
        {
            WaitForSeconds waitForSeconds = new WaitForSeconds(_maximumWaitSeconds);
            yield return waitForSeconds;
            HideFadeToBlackScreen();
        }

        /// <summary>
        /// Separable box blur: each pass averages a window of 2*radius+1 pixels along rows, then
        /// along columns, keeping running RGB sums so each step costs one subtraction and one
        /// addition instead of re-summing the window.
        /// </summary>
        private class LinearBlur
        {
            /// <summary>
            /// Running window sums shared by the helpers below, reset at the start of every row or
            /// column.
            /// </summary>
            private float _rSum;
            private float _gSum;
            private float _bSum;
            private Texture2D _sourceImage;
            private int _sourceWidth;
            private int _sourceHeight;
            private int _windowSize;

            public Texture2D Blur(Texture2D image, int radius, int iterations)
            {
                // Example: radius 4 gives 9, the divisor used for every output pixel.
                _windowSize = radius * 2 + 1;
                _sourceWidth = image.width;
                _sourceHeight = image.height;
        
                // With zero iterations the loop is skipped and the input itself is returned.
                Texture2D blurredImage = image;
                // Horizontal passes write into passBuffer and vertical passes into blurBuffer, so no
                // pass reads the texture it writes.
                Texture2D blurBuffer = new Texture2D(image.width, image.height, image.format, false);
                Texture2D passBuffer = new Texture2D(image.width, image.height, image.format, false);

                for (int i = 0; i < iterations; i++)
                {
                    OneDimensialBlur(blurredImage, passBuffer, radius, true);
                    // The vertical pass reads the horizontal result; blurredImage ends up as
                    // blurBuffer, which the caller takes over, while passBuffer is freed below.
                    blurredImage = OneDimensialBlur(passBuffer, blurBuffer, radius, false);
                }

                Destroy(passBuffer);
                return blurredImage;
            }

            private Texture2D OneDimensialBlur(Texture2D image, Texture2D blurred, int radius, bool horizontal)
            {
                _sourceImage = image;

                if (horizontal)
                {
                    for (int y = 0; y < _sourceHeight; y++)
                    {
                        ResetSum();
                        for (int x = 0; x < _sourceWidth; x++)
                        {
                            if (x == 0)
                            {
                                // The first pixel of a row fills the window from -radius to
                                // radius; clamped reads make the edge pixel count radius+1 times,
                                // e.g. 5 times at radius 4.
                                for (int ix = radius * -1; ix <= radius; ix++)
                                {
                                    AddPixel(GetPixelWithXCheck(ix, y));
                                }
                            }
                            else
                            {
                                // Slides the window one step: drops the pixel leaving on the left
                                // (x-radius-1) and adds the one entering on the right (x+radius),
                                // both clamped to the image edge.
                                Color pix1 = GetPixelWithXCheck(x - radius - 1, y);
                                Color pix2 = GetPixelWithXCheck(x + radius, y);
                                SubstPixel(pix1);
                                AddPixel(pix2);
                            }
                            blurred.SetPixel(x, y, CalcPixelFromSum());
                        }
                    }
                }
                else
                {
                    // Same scheme along columns, with the window sliding in y.
                    for (int x = 0; x < _sourceWidth; x++)
                    {
                        ResetSum();
                        for (int y = 0; y < _sourceHeight; y++)
                        {
                            if (y == 0)
                            {
                                for (int iy = radius * -1; iy <= radius; iy++)
                                {
                                    AddPixel(GetPixelWithYCheck(x, iy));
                                }
                            }
                            else
                            {
                                Color pix1 = GetPixelWithYCheck(x, y - radius - 1);
                                Color pix2 = GetPixelWithYCheck(x, y + radius);
                                SubstPixel(pix1);
                                AddPixel(pix2);
                            }
                            blurred.SetPixel(x, y, CalcPixelFromSum());
                        }
                    }
                }

                return blurred;
            }

            private Color GetPixelWithXCheck(int x, int y)
            {
                // Out-of-range columns repeat the nearest edge pixel; x <= 0 also covers 0 itself,
                // which reads the same pixel.
                if (x <= 0)
                {
                    return _sourceImage.GetPixel(0, y);
                }
                else if (x >= _sourceWidth)
                {
                    return _sourceImage.GetPixel(_sourceWidth - 1, y);
                }
                else
                {
                    return _sourceImage.GetPixel(x, y);
                }
            }

            private Color GetPixelWithYCheck(int x, int y)
            {
                // Same edge clamping as GetPixelWithXCheck, applied to rows.
                if (y <= 0)
                {
                    return _sourceImage.GetPixel(x, 0);
                }
                else if (y >= _sourceHeight)
                {
                    return _sourceImage.GetPixel(x, _sourceHeight - 1);
                }
                else
                {
                    return _sourceImage.GetPixel(x, y);
                }
            }

            private void AddPixel(Color pixel)
            {
                _rSum += pixel.r;
                _gSum += pixel.g;
                _bSum += pixel.b;
            }

            /// <summary>
            /// Must mirror AddPixel exactly so the sums always equal the contents of the current
            /// window.
            /// </summary>
            private void SubstPixel(Color pixel)
            {
                _rSum -= pixel.r;
                _gSum -= pixel.g;
                _bSum -= pixel.b;
            }

            private void ResetSum()
            {
                _rSum = 0f;
                _gSum = 0f;
                _bSum = 0f;
            }

            private Color CalcPixelFromSum()
            {
                // Divides by the full window size; because edge reads are clamped, every window
                // holds exactly that many samples. Alpha is left at the Color default of 1.
                return new Color(_rSum / _windowSize, _gSum / _windowSize, _bSum / _windowSize);
            }
        }

        /// <summary>
        /// Resizes a texture in place by drawing it on the GPU into a temporary RenderTexture of
        /// the target size and reading the result back.
        /// </summary>
        public class TextureScaler
        {
            public static void Scale (Texture2D tex, int width, int height, FilterMode mode = FilterMode.Bilinear) 
            {
                Rect textureRect = new Rect(0f, 0f, width, height);
            
                RenderTexture rt = new RenderTexture (width, height, 24);
                _gpu_scale (tex, rt, width, height, mode);
         
                // Resize discards the old pixels, so the scaled image is read back from rt, which
                // _gpu_scale left as the active render target; ReadPixels also recalculates
                // mipmaps here.
                tex.Resize (width, height);
                tex.ReadPixels(textureRect, 0, 0, true);
         
                // Restores rendering to the screen before rt is destroyed.
                Graphics.SetRenderTarget((RenderTexture)null);
                Destroy(rt);
            }
         
            private static void _gpu_scale (Texture2D src, RenderTexture rtt, int width, int height, FilterMode fmode) 
            {
                // We need the source texture in VRAM because we render with it
                src.filterMode = fmode;
                src.Apply (true); 
         
                // Render the texture into the temporary RenderTexture
                Graphics.SetRenderTarget(rtt);
                // Maps the unit square onto the whole render target, so the 0..1 rect drawn below
                // fills it and stretches the texture to width by height.
                GL.LoadPixelMatrix(0, 1, 1, 0);
                // Clears color and depth to transparent black before drawing.
                GL.Clear (true, true, new Color (0, 0, 0, 0));
                Graphics.DrawTexture (new Rect(0, 0, 1, 1), src);
            }
        }
    }
}
