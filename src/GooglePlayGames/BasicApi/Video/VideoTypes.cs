/*
 * Declares a listener for changes in the capture overlay's state, and a video client. The client
 * queries capture capabilities, state and availability, shows the overlay, and registers one
 * overlay-state listener.
 */
using System;

namespace GooglePlayGames.BasicApi.Video
{
    public interface CaptureOverlayStateListener
    {
        void OnCaptureOverlayStateChanged(VideoCaptureOverlayState overlayState);
    }

    public interface IVideoClient
    {
        void GetCaptureCapabilities(Action<ResponseStatus, VideoCapabilities> callback);

        void ShowCaptureOverlay();

        void GetCaptureState(Action<ResponseStatus, VideoCaptureState> callback);

        void IsCaptureAvailable(VideoCaptureMode captureMode, Action<ResponseStatus, bool> callback);

        /// <summary>
        /// Unlike the other queries, this one answers synchronously, with no callback or status.
        /// </summary>
        bool IsCaptureSupported();

        void RegisterCaptureOverlayStateChangedListener(CaptureOverlayStateListener listener);

        /// <summary>
        /// Takes no argument, so unregistering is not tied to a specific listener instance.
        /// </summary>
        void UnregisterCaptureOverlayStateChangedListener();
    }
}
