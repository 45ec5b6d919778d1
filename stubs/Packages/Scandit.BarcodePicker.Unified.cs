// Stands in for the NuGet package Scandit.BarcodePicker.Unified (namespaces
// Scandit.BarcodePicker.Unified and .Abstractions): ScanditService.ScanditLicense and
// ScanditService.BarcodePicker. There is no camera: settings change nothing, and a started scan stops at
// once with no code (DidStop, reason NoCamera), i.e. the scan is cancelled. The licence key is
// only stored; nothing here checks or accepts it.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Scandit.BarcodePicker.Unified.Abstractions;

namespace Scandit.BarcodePicker.Unified.Abstractions
{
    public enum Symbology
    {
        Qr,
        Ean13,
        Ean8,
        Pdf417,
        Code128,
        Code11,
        Code39,
        Interleaved2Of5,
        DataMatrix,
        Aztec
    }

    public enum CameraPosition
    {
        WorldFacing
    }

    public enum DidStopReason
    {
        NoCamera
    }

    public class Barcode
    {
        public string Data { get; set; }
    }

    public class ScanSession
    {
        public IList<Barcode> NewlyRecognizedCodes { get; } = new List<Barcode>();

        /// <summary>
        /// StopScanning does nothing in this stub, whereas in the Scandit library it ends the
        /// running scan; here no session is ever handed out, since DidScan is never raised.
        /// </summary>
        public void StopScanning()
        {
        }
    }

    public class ScanSettings
    {
        public CameraPosition CameraPositionPreference { get; set; }

        public void EnableSymbology(Symbology symbology, bool enabled)
        {
        }
    }

    public delegate void DidScanDelegate(ScanSession session);

    public delegate void DidStopDelegate(DidStopReason reason);

    public interface IBarcodePicker
    {
        event DidScanDelegate DidScan;
        event DidStopDelegate DidStop;

        ScanSettings GetDefaultScanSettings();
        Task ApplySettingsAsync(ScanSettings settings);
        Task StartScanningAsync(bool showStatusBar);
    }

    public interface IScanditLicense
    {
        string AppKey { get; set; }
    }
}

namespace Scandit.BarcodePicker.Unified
{
    public static class ScanditService
    {
        public static IScanditLicense ScanditLicense { get; } = new License();

        public static IBarcodePicker BarcodePicker { get; } = new Picker();

        private class License : IScanditLicense
        {
            public string AppKey { get; set; }
        }

        private class Picker : IBarcodePicker
        {
            public event DidScanDelegate DidScan;
            public event DidStopDelegate DidStop;

            public ScanSettings GetDefaultScanSettings() => new ScanSettings();

            public Task ApplySettingsAsync(ScanSettings settings) => Task.CompletedTask;

            public Task StartScanningAsync(bool showStatusBar)
            {
                Console.WriteLine("[Scandit] no camera: scan cancelled");
                DidStop?.Invoke(DidStopReason.NoCamera);
                return Task.CompletedTask;
            }
        }
    }
}
