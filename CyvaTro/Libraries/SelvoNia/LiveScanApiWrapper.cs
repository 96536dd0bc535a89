using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using CyvaTro.Libraries.SelvoNia.Properties;

namespace CyvaTro.Libraries.SelvoNia
{
	#region Event Callback Function Definitions

	/// <summary>
	/// Callback function that is called when the acquire function finishes.
	/// </summary>
	/// <param name="result">Result of the scan.</param>
	/// <param name="data">Custom data</param>
	internal delegate void AcquireEndCallback(IntPtr result, IntPtr data);

	/// <summary>
	/// Callback function that is called when a device button down event occurs
	/// </summary>
	/// <param name="args">Arguments associated with this event, e.g. timestamp and button with the event.</param>
	/// <param name="data">Context object</param>
	internal delegate void ButtonDownEventCallback(IntPtr args, IntPtr data);
		
	/// <summary>
	/// Callback function that is called when a device button up event occurs.
	/// </summary>
	/// <param name="args">Arguments associated with this event, e.g. timestamp and button with the event.</param>
	/// <param name="data">Context object</param>
	internal delegate void ButtonUpEventCallback(IntPtr args, IntPtr data);

	/// <summary>
	/// Callback function that is called when the calibrate function finishes.
	/// </summary>
	/// <param name="result">Image indicating visually if the device is calibrated or not.</param>
	/// <param name="data">Custom data</param>
	internal delegate void CalibrateEndCallback(IntPtr result, IntPtr data);

	/// <summary>
	/// Callback function that is called when the capture end event occurs.
	/// </summary>
	/// <param name="args">Result of opertaion.</param>
	/// <param name="data">Previously registered custom data.</param>
	internal delegate void CaptureEndEventCallback(IntPtr args, IntPtr data);

	/// <summary>
	/// Callback event that is called when a platen has been cleared.
	/// </summary>
	/// <param name="args">Arguments for the event.  IsClear property indicates if the platen is clear or not.</param>
	/// <param name="data">Custom data</param>
	internal delegate void ClearPlatenEventCallback(IntPtr args, IntPtr data);

	/// <summary>
	/// Device Event Arguments
	/// </summary>
	internal delegate void DeviceAddedEventCallback(IntPtr args, IntPtr data);

	/// <summary>
	/// Callback function that is called for device events.
	/// </summary>
	/// <param name="args">Device events arguments.</param>
	/// <param name="data">Custom data.</param>
	internal delegate void DeviceEventCallback(IntPtr args, IntPtr data);

	/// <summary>
	/// Callback event that is called for dvice information change events.
	/// </summary>
	internal delegate void DeviceInformationChangeEventCallback(IntPtr args, IntPtr data);
	
	/// <summary>
	/// Callback function that is passed to the Enum method.
	/// </summary>
	/// <param name="device">Current device that is being enumerated.</param>
	/// <param name="data">Custom data.</param>
	/// <param name="cancel">Should be set to true when you wish to end the enum process.</param>
	internal delegate void EnumerateDevicesCallback(IntPtr device, IntPtr data, ref bool cancel);

	/// <summary>
	/// Callback function passed when enumerating verious image capture sizes of the device.
	/// </summary>
	/// <param name="imageInformation">The current image size being enumerated from the device.</param>
	/// <param name="data">Custom data.</param>
	/// <param name="cancel">Should be set to true when you wish to end the enum process.</param>
	internal delegate void EnumerateSizesCallback(IntPtr imageInformation, IntPtr data, ref bool cancel);

	/// <summary>
	/// Callback function that is called when the library acquires the firmware version from the device during device initialization.
	/// </summary>
	/// <param name="firmwareInformation">Firmware information block.</param>
	/// <param name="data">Custom data</param>
	internal delegate void FirmwareVersionInformationCallback(IntPtr firmwareInformation, IntPtr data);

	/// <summary>
	/// Callback function that is called when a frame becomes available from the device.
	/// </summary>
	/// <param name="args">Image frame data.</param>
	/// <param name="data">Previously registered custom data.</param>
	internal delegate void FrameAvailableEventCallback(IntPtr args, IntPtr data);

	/// <summary>
	/// Callback function that is called when the framework function ends.
	/// </summary>
	/// <param name="result">Result of operation.</param>
	/// <param name="data">Custom data.</param>
	internal delegate void FinalizeEndCallback([MarshalAs(UnmanagedType.I4)]ResultCode result, IntPtr data);

	/// <summary>
	/// Callback function that is called when frame rate test end event occurs.
	/// </summary>
	/// <param name="result">LibraryResult.</param>
	/// <param name="data">Custom Data</param>
	internal delegate void FrameRateEndCallback(IntPtr result, IntPtr data);

	/// <summary>
	/// Callback function that is called when the library initialization function called returns.
	/// </summary>
	/// <param name="result">Result of operation.</param>
	/// <param name="data">Custom data.</param>
	internal delegate void InitializeEndCallback([MarshalAs(UnmanagedType.I4)]ResultCode result, IntPtr data);

	/// <summary>
	/// Callback function that is called when the open function ends.
	/// </summary>
	/// <param name="result">Result of operation.</param>
	/// <param name="data">Custom data.</param>
	internal delegate void OpenEndCallback(IntPtr result, IntPtr data);

	/// <summary>
	/// Callback function that is called when the ProcessImage function completes.
	/// </summary>
	/// <param name="result">Result of operation.</param>
	/// <param name="data">Custom data.</param>
	internal delegate void ProcessImageCallback(IntPtr result, IntPtr data);

	/// <summary>
	/// Callback event called when the Processing Test has finished.
	/// </summary>
	/// <param name="result">Result of the test.  Open property indicates success or failure</param>
	/// <param name="data">Custom data</param>
	internal delegate void ProcessingTestEndCallback(IntPtr result, IntPtr data);

	/// <summary>
	/// Callback function that is called when the recalculate region has finished.
	/// </summary>
	/// <param name="result">Indicates the success of the operation</param>
	/// <param name="data">Custom Data</param>
	internal delegate void RecalculateRegionCallback(IntPtr result, IntPtr data);

	/// <summary>
	/// Callback function that is called when the reconnection fails.
	/// </summary>
	/// <param name="args">Arguments.</param>
	/// <param name="data">Custom data.</param>
	internal delegate void ReconnectionFailedEventCallback(IntPtr args, IntPtr data);

	/// <summary>
	/// Callback event that is called when a roll restart occurs.
	/// </summary>
	/// <param name="args">Arguments.</param>
	/// <param name="data">Custom Data</param>
	internal delegate void RollRestartEventCallback(IntPtr args, IntPtr data);

	/// <summary>
	/// Callback function that is called when the save calibration data function completes.
	/// </summary>
	/// <param name="args">Calibration arguments.</param>
	/// <param name="data">Custom data.</param>
	internal delegate void SaveCalibrationDataCallback(IntPtr args, IntPtr data);

	/// <summary>
	/// Callback event called when the device changes state.
	/// </summary>
	/// <param name="args">Arguments</param>
	/// <param name="data">Custom Data</param>
	internal delegate void StatusChangeEventCallback(IntPtr args, IntPtr data);

	/// <summary>
	/// Callback function that is called when the library detects a change to the warmed up state
	/// </summary>
	/// <param name="args">Arguments</param>
	/// <param name="data">Custom data</param>
	internal delegate void WarmedUpStateChangeEventCallback(IntPtr args, IntPtr data);

	/// <summary>
	/// Callback event called when a device trigger connection is lost or restored to a paired peripheral.
	/// </summary>
	/// <param name="args">Arguments.</param>
	/// <param name="data">Custom Data.</param>
	internal delegate void HidTriggerConnectedChangeEventCallback(IntPtr args, IntPtr data);

	/// <summary>
	/// Callback event called when a device trigger data is received from the paired peripheral.
	/// </summary>
	/// <param name="args">Arguments.</param>
	/// <param name="data">Custom Data.</param>
	internal delegate void HidTriggerDataCallback(IntPtr args, IntPtr data);

	#endregion
}
