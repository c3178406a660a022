using System;
using System.Windows.Forms;

namespace Honeywell.EventNotification
{
	/// <summary>
	/// Support enum for the PDTNotificationHandler class
	/// </summary>
	public enum PDTEventType : int
	{
		EVENT_NUMLOCK_OFF			= 0,
		EVENT_NUMLOCK_ON			= 1,

		EVENT_ACPOWER_OFF			= 2,
		EVENT_ACPOWER_ON			= 3,

		EVENT_BACKLIGHT_OFF			= 4,
		EVENT_BACKLIGHT_ON			= 5,

		EVENT_BATTERY_CHANGED		= 6,

		EVENT_CAPSLOCK_OFF			= 7,
		EVENT_CAPSLOCK_ON			= 8,

		EVENT_POWERKEY_PUSHED		= 9,

		EVENT_PBT_TRANSITION		= 10,
		EVENT_PBT_RESUME			= 11,
		EVENT_PBT_POWERSTATUSCHANGE	= 12,
		EVENT_PBT_POWERINFOCHANGE	= 13
	}

	/// <summary>
	/// Support enum for the MSGQUEUEOPTIONS struct
	/// </summary>
	public enum MessageQueueFlags : int
	{
		MSGQUEUE_NOPRECOMMIT = 0x1,
		MSGQUEUE_ALLOW_BROKEN = 0x2
	}

	/// <summary>
	/// Support struct for the CreateMsgQueue function
	/// </summary>
	public struct MSGQUEUEOPTIONS
	{
		/// <summary>
		/// Size of the structure, sizeof()
		/// </summary>
		public int dwSize;
		/// <summary>
		/// Flags that specify the attributes of the message queue
		/// </summary>
		public MessageQueueFlags dwFlags;
		/// <summary>
		/// Maximum number of messages in the queue
		/// </summary>
		public int dwMaxMessages;
		/// <summary>
		/// Maximum size of a message in the queue, in bytes
		/// </summary>
		public int cbMaxMessage;
		/// <summary>
		/// Whether or not this queue is to be opened with read access. TRUE for yes.
		/// </summary>
		public bool bReadAccess;
	}

	/// <summary>
	/// Support struct for the CreateMsgQueue function
	/// </summary>
	public struct MSGQUEUEINFO
	{
		/// <summary>
		/// Size of the structure, sizeof()
		/// </summary>
		public int dwSize;
		/// <summary>
		/// Flags set on the queue
		/// </summary>
		public MessageQueueFlags dwFlags;
		/// <summary>
		/// Maximum number of messages in the queue
		/// </summary>
		public int dwMaxMessages;
		/// <summary>
		/// Maximum size of a message in the queue, in bytes
		/// </summary>
		public int cbMaxMessage;
		/// <summary>
		/// Actual number of messages in the queue
		/// </summary>
		public int dwCurrentMessages;
		/// <summary>
		/// Maximum number of messages that the queue ever contained
		/// </summary>
		public int dwMaxQueueMessages;
		/// <summary>
		/// Number of processes reading from the queue
		/// </summary>
		public short wNumReaders;
		/// <summary>
		/// Number of processes writing to the queue
		/// </summary>
		public short wNumWriters;
	}

	/// <summary>
	/// Support enums for the RequestPowerBroadcasts function
	/// </summary>
	[Flags]
	public enum PowerBroadcastFlags : int
	{
		POWER_STATE_CRITICAL		= 0x00040000,
		POWER_STATE_OFF				= 0x00020000,
		POWER_STATE_ON				= 0x00010000,
		POWER_STATE_BOOT			= 0x00080000,
		POWER_STATE_IDLE			= 0x00100000,
		POWER_STATE_SUSPEND			= 0x00200000,
		POWER_STATE_RESET			= 0x00800000
	}

	/// <summary>
	/// Support enums for the RequestPowerBroadcasts function
	/// </summary>
	[Flags]
	public enum PowerBroadcastTypes : int
	{
		PBT_RESUME					= 0x2,
		PBT_TRANSITION				= 0x1,
		PBT_POWERSTATUSCHANGE		= 0x4,
		PBT_POWERINFOCHANGE			= 0x8
	}

	/// <summary>
	/// Delegate functions that will be responding to the device notification events
	/// </summary>
	public delegate void DeviceEventHandler(object sender, DeviceEventArgs e);
	/// <summary>
	/// Delegate functions that will be responding to the message queue events
	/// </summary>
	public delegate void MsgQueueEventHandler(object sender, DeviceEventArgs e);
	/// <summary>
	/// Delegate functions that will be responding to the PDT events
	/// </summary>
	public delegate void PDTEventHandler(object sender, PDTEventArgs e);
}
