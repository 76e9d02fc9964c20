namespace Exploder
{
	/// <summary>
	/// Fadeout options.
	/// </summary>
	public enum FadeoutOptions
	{
		/// <summary>
		/// No effect.
		/// </summary>
		None = 0,

		/// <summary>
		/// Fade out rendered parts.
		/// </summary>
		FadeoutAlpha = 1,

		/// <summary>
		/// Scales the parts down before hiding.
		/// </summary>
		ScaleDown = 2
	}
}
