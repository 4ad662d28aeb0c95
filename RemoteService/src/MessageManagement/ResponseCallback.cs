using Newtonsoft.Json.Linq;

namespace MiriVia.MessageManagement
{
	/// <summary>
    /// For Internal use by the Room Controller
    /// </summary>
    /// <param name="action">
    /// The action name of the original request
    /// </param>
    /// <param name="resultCode">
    /// One of the response code values enumerated in ResponseResultCode
    /// </param>
    /// <param name="data">
    /// Reserved for future use, set to an empty string as per the specification
    /// </param>
    /// <param name="transactionID">
    /// Numeric value which was sent in the original request
    /// </param>
	internal delegate void ResponseCallback(string action, ResponseResultCode resultCode, JObject data, long transactionID);

	/// <summary>
	/// Enumeration of all possible response codes for Alexa Room Controller
	/// </summary>
	public enum ResponseResultCode
	{
		/// <summary>
		/// The action was successfully completed
		/// </summary>
		Success = 0,
		
		/// <summary>
		/// Indicates the most generic type of failure,
		/// where there is no more appropriate error code.
		/// </summary>
		Fail = 1,
		
		/// <summary>
		/// Indicates the command failed because the 
		/// service or device was not able to be reached or would
		/// not respond in a timely way.
		/// </summary>
		NotCurrentlyAvailable = 2,

		/// <summary>
		/// Indicates a device does not support handling a given capability.
		/// </summary>
		NotSupported = 3,
		
		/// <summary>
		/// Indicates that one or more parameters are not formatted properly.
		/// </summary>
		InvalidParameter = 4,
		
		/// <summary>
		/// Indicates that the given parameter is not within the acceptable value range 
		/// for this command.
		/// </summary>
		ParameterOutOfRange = 5,

		/// <summary>
		/// Indicates that the device is currently unable to communicate and 
		/// presumably offline.
		/// </summary>
		Offline = 6,
		
		/// <summary>
		/// Indicates the supplied message format is incompatible with the 
		/// implemented version.
		/// </summary>
		BadVersion = 7,

		/// <summary>
		/// At least one (but not necessarily all) of the requested features 
		/// is not supported. For example, the host may support encryption,
		/// but not compression.
		/// </summary>
		NoncompatibleFeatures = 8,
		
		/// <summary>
		/// Indicates that the code in "auth" or "proofauth" was incorrect.
		/// </summary>
		InvalidCode = 9,

		/// <summary>
		/// The requested encryption or integrity protection algorithm is not 
		/// supported, or doesn't match the prior algorithm indicated for this session.
		/// </summary>
		UnsupportedAlgorithm = 10,

		/// <summary>
		/// Indicates the "session" id is not valid, or the message is invalid without
		/// establishing a session first.
		/// </summary>
		BadSession = 11,
		
		/// <summary>
		/// Indicates the device is in a state of not being registered and so is not yet
		/// ready to respond for this request.
		/// </summary>
		NotRegistered = 12,

		/// <summary>
		/// Client-side only: indicates that a request, sent along the preferred or a 
		/// non-preferred path, timed out without response.
		/// </summary>
		TimedOutLocal = 100
	}
}
