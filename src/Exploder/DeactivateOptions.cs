namespace Exploder
{
	/// <summary>
	/// De/Activate options.
	/// </summary>
	public enum DeactivateOptions
	{
		/// <summary>
		/// Object wont be deactivated by the cleaner if this option is selected
		/// </summary>
		Never = 0,
		
		/// <summary>
		/// ExploderObjects selected with this option are deactivated when the last child of ExploderObject goes out of camera frustum
		/// </summary>
		OutsideOfCamera = 1,

		/// <summary>
		/// ExploderObjects activated with this option are deactivated when the last child of ExploderObject is not visible on camera for a given CleanupTimeout
		/// </summary>
		Timeout = 2
	}
}
