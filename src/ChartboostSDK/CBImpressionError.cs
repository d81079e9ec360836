/*
 * Lists the reasons an ad impression can fail, as integer codes that start at zero.
 */
#region --- ENUMERATIONS

namespace ChartboostSDK
{
	///<summary>
	/// CBImpression error Reasons
	/// </summary>
	public enum CBImpressionError
	{
		Internal=0,
		InternetUnavailable,
		TooManyConnections,
		WrongOrientation,
		FirstSessionInterstitialsDisabled,
		NetworkFailure, 
		NoAdFound, 
		/// <summary>
		/// The explicit 8 leaves no member with value 7, so the members after it count on from 8,
		/// making NoHostActivity 9.
		/// </summary>
		ImpressionAlreadyVisible=8, 
		NoHostActivity, 
		UserCancellation, 
		InvalidLocation, 
		VideoUnAvailable, 
		VideoIdMissing, 
		ErrorPlayingVideo,
		InvalidResponse, 
		AssetsDownloadFailure, 
		ErrorCreatingView, 
		ErrorDisplayingView
	};
}

#endregion
