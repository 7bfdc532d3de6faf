using UnityEngine;


namespace TouchControlsKit
{
	/// <summary>
	/// Used as information source about controllers state parameters. Open it from any place to access controllers input axes.
	/// NOTE: Use it carefully, because it always stays in memory.
	/// </summary>
	public struct ControllerData
	{
		/// <summary>
		/// Name identifying which controller this data belongs to.
		/// </summary>
		internal string myName;

		/// <summary>
		/// Horizontal axis data
		/// </summary>
		internal float axisX;

		/// <summary>
		/// Vertical axis data
		/// </summary>
		internal float axisY;
	}
}
