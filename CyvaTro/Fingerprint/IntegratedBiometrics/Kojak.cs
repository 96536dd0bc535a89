/*
 * Kojak scanner variant of IntegratedBiometricsScanner whose beep and lights helpers are built on
 * ScannerSdk, plus a handler for the device's two key buttons. That handler is registered after
 * the base window callbacks in InitializeWindow and released after the base callbacks in Dispose.
 */
using System;
using System.ComponentModel.Composition;
using IBscanUltimate.DLL;
using CyvaTro.Fingerprint.Abstract;
using CyvaTro.Libraries.IntegratedBiometrics.Services;

namespace CyvaTro.Fingerprint.IntegratedBiometrics
{
    [Export(typeof(FingercyvaTroner))]
    [ExportMetadata("Name", "Kojak")]
    public class Kojak : IntegratedBiometricsScanner
    {
        private readonly IBSU_CallbackKeyButtons _callbackPressedKeyButtons;
        private const int LeftKeyButton = 1;
        private const int RightKeyButton = 2;

        public Kojak()
        {
            Beep = new Beep(ScannerSdk);
            Lights = new LightsKojak(ScannerSdk);
            Overlays = new Overlays(ScannerSdk);
            ErrorMessages = new ErrorMessages();

            // Kept in a field so the delegate stays reachable for as long as the native library
            // may call it.
            _callbackPressedKeyButtons = OnEvent_PressedKeyButtons;
        }

        public override void InitializeWindow()
        {
            base.InitializeWindow();

            ScannerSdk.RegisterCallback(IBSU_Events.PRESSED_KEY_BUTTONS, _callbackPressedKeyButtons, HostHwnd);
        }

        public override void Dispose()
        {
            base.Dispose();

            ScannerSdk.ReleaseCallback(IBSU_Events.PRESSED_KEY_BUTTONS);
        }

        public override string DeviceType => "KOJAK";

        /// <summary>
        /// Button value 1 calls PlayButton and 2 calls StopButton; any other value does nothing.
        /// </summary>
        private void OnEvent_PressedKeyButtons(int deviceIndex, IntPtr pContext, int pressedKeyButtons)
        {
            switch (pressedKeyButtons)
            {
                case LeftKeyButton:
                    PlayButton();
                    break;
                case RightKeyButton:
                    StopButton();
                    break;
            }
        }
    }
}
