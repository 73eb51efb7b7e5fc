/*
 * Checks the GPU threshold for each pairing of device type, vendor and GPU name that
 * DeviceChecking.GPUCapability sees. Each case writes the device values into SystemInfo before the
 * call. The values read into the fields when the test object is built are written back in Dispose,
 * so later tests see them unchanged.
 */
using UnityEngine;
using Xunit;

// The GPU rule that picks the first quality level.
public class DeviceTests : Host
{
	/// <summary>
	/// These are read at construction, before a case overwrites SystemInfo, so Dispose can put back
	/// what was there.
	/// </summary>
	readonly DeviceType type = SystemInfo.deviceType;
	readonly string gpu = SystemInfo.graphicsDeviceName, vendor = SystemInfo.graphicsDeviceVendor;

	public override void Dispose()
	{
		SystemInfo.deviceType = type;
		SystemInfo.graphicsDeviceName = gpu;
		SystemInfo.graphicsDeviceVendor = vendor;
		base.Dispose();
	}

	/// <summary>
	/// Within a vendor the rows mark the cut: SGX 540 low and 544 high, Adreno 205 low and 320
	/// high, Mali-300 low and Mali-400 MP high, VideoCore IV HW 2763 low and VideoCore 2764 high.
	/// Tegra 3 is high, GC1000 is low, and a desktop's null device is high.
	/// </summary>
	[Theory]
	[InlineData(DeviceType.Desktop, "None", "Null Device", true)]
	[InlineData(DeviceType.Handheld, "Imagination Technologies", "PowerVR SGX 540", false)]
	[InlineData(DeviceType.Handheld, "Imagination Technologies", "PowerVR SGX 544", true)]
	[InlineData(DeviceType.Handheld, "Qualcomm", "Adreno (TM) 205", false)]
	[InlineData(DeviceType.Handheld, "Qualcomm", "Adreno (TM) 320", true)]
	[InlineData(DeviceType.Handheld, "ARM", "Mali-300", false)]
	[InlineData(DeviceType.Handheld, "ARM", "Mali-400 MP", true)]
	[InlineData(DeviceType.Handheld, "Broadcom", "VideoCore IV HW 2763", false)]
	[InlineData(DeviceType.Handheld, "Broadcom", "VideoCore 2764", true)]
	[InlineData(DeviceType.Handheld, "NVIDIA Corporation", "NVIDIA Tegra 3", true)]
	[InlineData(DeviceType.Handheld, "Vivante", "GC1000 core", false)]
	public void GPUCapability_FollowsTheDeviceAndVendorThreshold(DeviceType device, string gpuVendor, string gpuName, bool high)
	{
		SystemInfo.deviceType = device;
		SystemInfo.graphicsDeviceVendor = gpuVendor;
		SystemInfo.graphicsDeviceName = gpuName;

		Assert.Equal(high, DeviceChecking.GPUCapability());
	}
}
