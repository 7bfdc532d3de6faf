namespace TouchControlsKit
{
	/// <summary>
	/// Sending mode. Determines the method to send events
	/// </summary>
	[System.Serializable]
	public enum SendingModes : byte
	{
		/// <summary>
		/// Values match Unity's SendMessage, SendMessageUpwards and BroadcastMessage calls.
		/// </summary>
		SendMessage = 0,
		SendMessageUpwards = 1,
		BroadcastMessage = 2
	}

	/// <summary>
	/// Controller position on the canvas
	/// </summary>
	[System.Serializable]
	public enum ControllerAnchor : byte
	{
		/// <summary>
		/// Listed in rows from top to bottom, each row left to right.
		/// </summary>
		UpperLeft = 0,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}
}
